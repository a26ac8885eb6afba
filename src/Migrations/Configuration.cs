/*
 * Configures Entity Framework migrations for the ZALROVO database context, with automatic schema
 * updates and no seed data.
 */
namespace ZALROVO.Migrations
{
    using ZALROVO.Database;
    using System.Data.Entity;
    using System.Data.Entity.Migrations;

    internal sealed class Configuration : DbMigrationsConfiguration<ZALROVO.Database.DbContext>
    {
        public Configuration()
        {
            // Lets Entity Framework change the schema to match the model without explicit
            // migration classes.
            AutomaticMigrationsEnabled = true;
        }

        protected override void Seed(ZALROVO.Database.DbContext context)
        {
        }

    }
}
