// Stand-ins for the Adman audio ad SDK's data types named in src/Adman/AdmanTypes.cs. They carry
// nothing.
namespace Adman
{
    /// <summary>
    /// Ad SDK's ad slot id type stand-in.
    /// </summary>
    public class AdmanId
    {
    }

    /// <summary>
    /// Ad SDK's user id type stand-in.
    /// </summary>
    public class UserId
    {
    }

    /// <summary>
    /// Ad SDK's fetched ad data type stand-in.
    /// </summary>
    public class AdmanData
    {
    }
}
