/*
 * Gives PreviewOnSaveChangesEvent handlers the context's change tracker while the changes are
 * still unsaved.
 */
using System;
using System.Data.Entity.Infrastructure;

namespace ZALROVO.Database
{
    public class SaveChangesEventArgs : EventArgs
    {
        public SaveChangesEventArgs(DbChangeTracker tracker)
        {
            this.Tracker = tracker;
        }

        public DbChangeTracker Tracker { get; private set; }
    }
}
