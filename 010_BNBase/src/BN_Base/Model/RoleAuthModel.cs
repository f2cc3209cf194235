/*
 * Holds one permission entry as public get/set auto-properties with no logic or validation;
 * validParamValue is typed object, so it accepts a value of any type.
 */
namespace BN_Base.Model
{
    public class RoleAuthModel
    {
       public string funcVal { get; set; }

        public string authName { get; set; }

        public int pid { get; set; }

        public string id { get; set; }

        public string authType { get; set; }
        public string pageName { get; set; }

        public bool isAhthen { get; set; }

        public string apiUrl { get; set; }

        public object validParamValue { get; set; }

        public string validParamKey { get; set; }
    }
}
