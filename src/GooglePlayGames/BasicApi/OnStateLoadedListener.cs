using UnityEngine;

namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// A listener to handle the callbacks from Cloud Save actions.
    /// </summary>
	public interface OnStateLoadedListener
	{
        /// <summary>
        /// Load state has completed.
        /// </summary>
        /// <param name="success">If set to <c>true</c> successful.</param>
        /// <param name="slot">The slot identifier.</param>
        /// <param name="data">The loaded data.</param>
        void OnStateLoaded(bool success, int slot, byte[] data);

        /// <summary>
        /// Resolves a conflict by returning the state data of localData or serverData.
        /// The client may do a manifest merge or pick the winner based on some criteria
        /// </summary>
        /// <returns>The data to be written to the cloud.</returns>
        /// <param name="slot">The slot identifier.</param>
        /// <param name="localData">Local data.</param>
        /// <param name="serverData">Server data.</param>
        byte[] OnStateConflict (int slot, byte[] localData, byte[] serverData);

        /// <summary>
        /// Save State completed successfully.
        /// </summary>
        /// <param name="success">If set to <c>true</c> success.</param>
        /// <param name="slot">The slot used to save.</param>
        void OnStateSaved(bool success, int slot);
	}
}
