namespace Com.Google.Android.Gms.Common.Api {
    /// <summary>
    /// ResultCallback for accepting the result of a JavaObject interface call (or CS version of an interface)
    /// </summary>
    public interface ResultCallback<R>
        where R : Result
    {
        /// <summary>
        /// Receives the finished result, typed to a Result subtype.
        /// </summary>
        void onResult(R arg_Result_1);
    }
}
