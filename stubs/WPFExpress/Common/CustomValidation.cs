/*
 * Stand-in for WPFExpress.Common.CustomValidation (WPFExpress is served by no registry): checks
 * the DataAnnotations rules on the object's properties. Error is the message of the first rule
 * that fails, as its attribute formats it, or empty when all pass. Neither is written to JSON.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace WPFExpress.Common
{
    public class CustomValidation : NotifyPropertyChanged
    {
        [IgnoreDataMember]
        public bool IsValid => string.IsNullOrEmpty(Error);

        [IgnoreDataMember]
        public string Error
        {
            get
            {
                var results = new List<ValidationResult>();
                Validator.TryValidateObject(this, new ValidationContext(this, null, null), results, true);
                return results.Count > 0 ? results[0].ErrorMessage : string.Empty;
            }
        }
    }
}
