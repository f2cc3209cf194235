/*
 * Holds one staff type with its count; TypeName and TypeCount are getter-only aliases of name and
 * count.
 */
using System.Runtime.CompilerServices;

namespace BDA01.Models
{
    public class JSStaffTypeModel
    {
        public string id { get; set; }
        public int count { get; set; }
        public string name { get; set; }

        public string TypeName => name;
        public int TypeCount => count;
    }
}
