/*
 * Declares three alignment values with implicit integers Left 0, Right 1 and Center 2.
 */
namespace DRAROTRA.Commands
{
    public enum WrapPanelAlignment
    {
        Left,
        Right,
        Center
    }
}
