using System.Collections.Generic;

namespace GooglePlayGames.BasicApi.Events
{
    public enum EventVisibility
    {
        /// <summary>
        /// Values start at 1, so default(EventVisibility), which is 0, matches neither name.
        /// </summary>
        Hidden = 1,
        Revealed = 2
    }

    public interface IEvent
    {

        // Id of this event, used to refer to the event in other API calls.
        string Id { get; }

        // Name of the event, suitable for display.
        string Name { get; }

        // Description of the event, suitable for display.
        string Description { get; }

        // URL to the icon of this event.
        string ImageUrl { get;  }

        // How many times this event has occurred since they were last uploaded
        // to the server.
        ulong CurrentCount { get; }

        // The visibility of this event.
        EventVisibility Visibility { get; }
    }

    public interface IEventsClient
    {
        /// <summary>
        /// The callback receives a ResponseStatus together with the list of events.
        /// </summary>
        void FetchAllEvents(DataSource source, System.Action<ResponseStatus,
                                                   List<IEvent>> callback);

        /// <summary>
        /// Fetch the events for the specified ID.
        /// </summary>
        /// <param name="source">Source.</param>
        /// <param name="eventId">Event identifier.</param>
        /// <param name="callback">Callback.</param>
        void FetchEvent(DataSource source, string eventId,
                        System.Action<ResponseStatus, IEvent> callback);

        /// <summary>
        /// stepsToIncrement is unsigned, so an event count can only go up, never down.
        /// </summary>
        void IncrementEvent(string eventId, uint stepsToIncrement);
    }
}
