/*
 * Shared types for the Adman ad component: the states an ad goes through, the tag names it uses,
 * the callback delegate shapes, and the IAdmanSource contract. A source receives a Request and
 * reports back through its OnSuccess event with an AdmanData or through OnFail with a message.
 */
namespace Adman
{
    public enum AdmanState
    {
        Initial = 0,
        FetchingInfo = 1,
        FirstQuartile = 2,
        Midpoint = 3,
        SecondQuartile = 4,
        ThirdQuartile = 5,
        ReadyForPlayback = 6,
        MissingAd = 7,
        PlaybackAction = 8,
        Playing = 9,
        Rewind = 10,
        Paused = 11,
        Impression = 12,
        PlaybackStarted = 13,
        PlaybackResumed = 14,
        PlaybackStopped = 15,
        PlaybackCompleted = 16,
        Error = 17,
    }

    public enum TagName
    {
        CompanionAds = 0,
        Duration = 1,
        Impression = 2,
        Creative = 3,
        TrackingEvents = 4,
        StaticResource = 5,
        MediaFiles = 6,
        Extensions = 7,
    }

    public delegate void BannerEmptyDelegate();

    public delegate void BannerStringDelegate(string val);

    public delegate void ChangeProgressDelegate(float position, float length);

    public delegate void OnErrorDelegate(string msg);

    public delegate void OnSuccessDelegate(AdmanData data);

    public delegate void StateChangedDelegate(AdmanState state);

    public interface IAdmanSource
    {
        /// <summary>
        /// Results arrive only through the OnSuccess and OnFail events, so handlers must be
        /// attached before Request is called.
        /// </summary>
        void Request(AdmanId id, UserId userId, string preview);

        event OnErrorDelegate OnFail;

        event OnSuccessDelegate OnSuccess;
    }
}
