using System;
using UnityEngine;
using GooglePlayGames.BasicApi.Events;

namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Delegate type for invitation events, notifying a listener that there is a pending
    /// multiplayer invitation.
    /// </summary>
    /// <cref name="GooglePlayGames.IPlayGamesClient#InvitationDelegate"/>
    public delegate void InvitationReceivedDelegate(
        GooglePlayGames.BasicApi.Multiplayer.Invitation invitation,
        bool shouldAutoAccept);

    /// <summary>Status codes.</summary>
    public enum ResponseStatus
    {
        /// <summary>
        /// Successes are positive and failures negative, so a status can be checked by its sign.
        /// Zero is not used.
        /// </summary>
        Success = 1,
        /// <summary>
        /// SuccessWithStale is positive as well, so a "greater than zero" test accepts it along
        /// with Success.
        /// </summary>
        SuccessWithStale = 2,
        /// <summary>
        /// Codes -2 to -5 share names and values with UIStatus. LicenseCheckFailed has no UIStatus
        /// counterpart, and UIStatus has -6 and -12 with no ResponseStatus counterpart.
        /// </summary>
        LicenseCheckFailed = -1,
        /// <summary>Internal error; this should be extremely rare.</summary>
        InternalError = -2,
        /// <summary>You are not authorized to this operation.</summary>
        NotAuthorized = -3,
        /// <summary>
        /// Server requires a higher version of this app to ocmplete this operation.
        /// </summary>
        VersionUpdateRequired = -4,
        /// <summary>
        /// Network operation timed out.
        /// </summary>
        Timeout = -5,
    }

    /// <summary>
    /// The status code for a UI operation.
    /// </summary>
    /// <remarks>Standard error codes (negative) <seealso cref="CommonStatusCodes"/>.</remarks>
    public enum UIStatus
    {
        /// <summary>
        /// The request completed successfully, and the user took action (eg: they selected
        /// and item or clicked OK).  This does not mean the user was authorized, validated
        /// the entry, won the game etc.
        /// </summary>
        Valid = 1,
        /// <summary>
        /// There was an internal error..
        /// </summary>
        InternalError = -2,
        /// <summary>The user is not authorized to take this action.</summary>
        NotAuthorized = -3,
        /// <summary>
        /// There is a newer version of the API required to complete this operation.
        /// </summary>
        VersionUpdateRequired = -4,
        /// <summary>
        /// The network operation timed out.
        /// </summary>
        Timeout = -5,
        /// <summary>
        /// The user closed the UI without making a choice or signing in, if
        /// appropriate.
        /// </summary>
        UserClosedUI = -6,
        /// <summary>
        /// Another UI flow was pending and the multiple UI flows are not possible.
        /// </summary>
        UiBusy = -12,
    }
}
