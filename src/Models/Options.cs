/*
 * Entity holding settings per machine, keyed by MachineName, with a flag recording whether the
 * licence was accepted.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace ZALROVO.Models
{
    public class Options
    {
        
        [Key]
        public String MachineName { get; set; }

        private Boolean _licenseAccepted;
        public Boolean LicenseAccepted
        {
            get
            {
                return this._licenseAccepted;
            }
            set
            {
                this._licenseAccepted = value;
            }

        }
    }
}
