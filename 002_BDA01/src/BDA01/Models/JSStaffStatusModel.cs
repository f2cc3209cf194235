/*
 * Holds one staff status with its count; Status and Count are getter-only aliases of name and
 * count.
 */
using System.Runtime.CompilerServices;

namespace BDA01.Models
{
    public class JSStaffStatusModel
    {
        public string code { get; set; }
        public string name { get; set; }
        public int count { get; set; }

        public string Status => name;
        public int Count => count;
    }
}
