/*
 * Token source for sign-in: the Set methods and AddOauthScopes select what is requested,
 * FetchTokens reports an int result through its callback, and the getters return the email, auth
 * code and id token.
 */
using System;

using GooglePlayGames.OurUtils;
using GooglePlayGames.Native;

namespace GooglePlayGames {
    internal interface TokenClient {
        string GetEmail();
        string GetAuthCode();
        string GetIdToken();
        /// <summary>
        /// Unlike the plain getters, this delivers its code asynchronously through the callback.
        /// </summary>
        void GetAnotherServerAuthCode(bool reAuthenticateIfNeeded, Action<string> callback);
        void Signout();
        void SetRequestAuthCode(bool flag, bool forceRefresh);
        void SetRequestEmail(bool flag);
        void SetRequestIdToken(bool flag);
        void SetWebClientId(string webClientId);
        void SetAccountName(string accountName);
        void AddOauthScopes(string[] scopes);
        void SetHidePopups(bool flag);

        bool NeedsToRun();
        void FetchTokens(Action<int> callback);
    }
}
