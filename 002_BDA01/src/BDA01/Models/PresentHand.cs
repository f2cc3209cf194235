/*
 * Holds two settable string values, hardCardTypeName and hardCardNum, with no validation.
 */
namespace BDA01.Models
{
    public class PresentHand
    {
        public string hardCardTypeName { get; set; }
        public string hardCardNum { get; set; }
    }
}
