/*
 * Result exposes a Status; ResultCallback's type parameter must implement it.
 */
namespace Com.Google.Android.Gms.Common.Api {
    public interface Result
    {
        Status getStatus();
    }
}
