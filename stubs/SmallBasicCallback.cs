// A stand-in for the Small Basic library's SmallBasicCallback.
namespace Microsoft.SmallBasic.Library
{
    /// <summary>
    /// The handler of a Small Basic event, such as a timer tick or a key press.
    /// </summary>
    public delegate void SmallBasicCallback();
}
