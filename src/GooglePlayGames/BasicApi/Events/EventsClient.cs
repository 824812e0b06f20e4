using System;
using System.Collections.Generic;

namespace GooglePlayGames.BasicApi.Events
{
    /// <summary>
    /// Events are Hidden by default, and Revealed applies only when the game is published.
    /// </summary>
    public enum EventVisibility
    {
        /// <summary>
        /// The visibility value hidden.  If the value is not set in the UI, this
        /// is the default.
        /// </summary>
        Hidden = 1,

        /// <summary>
        /// The visibility value accessed when the game's publishing state is
        /// "Published" and the event visibility is set to "Revealed".
        /// </summary>
        Revealed = 2
    }

    /// <summary>
    /// An event client allows users to access game progress and "events".
    /// 
    /// Events are a type of achievement that are incremental.  Think counters,
    /// where the game developer would like to increment the event/counter for
    /// some action taking place in the game (i.e. number of times a user is
    /// injured, the number of levels completed, yadda yadda).
    /// </summary>
    public interface IEventsClient
    {
        /// <summary>
        /// Fetch all the events that are registered and the local user has metadata
        /// for.  This method's values should be cached and should derived its
        /// results based on the passed in <see cref="DataSource"/>.
        /// </summary>
        /// <param name="source">the requested data source to derive results.</param>
        /// <param name="callback">the action to take with the results.</param>
        void FetchAllEvents(DataSource source, Action<ResponseStatus, List<IEvent>> callback);

        /// <summary>
        /// Incremments the event by the given number of steps (passive calling convention).
        /// 
        /// This method increments the event and dispatches the UI when the event completes,
        /// but does not report the event's completion.
        /// 
        /// Typically people want to use a "passive" calling convention when updating the event,
        /// since connectivity issues may not be the player's fault (e.g. server timedout, client
        /// lost connectivity) and thus you may want to retry at the end of the level if the client
        /// is still connected.
        /// 
        /// </summary>
        /// <param name="eventId">the event to increment</param>
        /// <param name="stepsToIncrement">the value to increment by.</param>
        void IncrementEvent(String eventId, uint stepsToIncrement);

        /// <summary>
        /// Fetches the event for the current user based on the passed in
        /// <see cref="DataSource"/>.  If the eventId does not have progress associated with the user,
        /// it will still be able to return a result (e.g. the contained <see cref="IEvent"/> instance
        /// will have the proper values set (size, visibility, etc), but will just have 0
        /// associated with the number of steps.
        /// </summary>
        /// <param name="source">the data source to use when loading the event.</param>
        /// <param name="eventId">the event to fetch.</param>
        /// <param name="callback">the action to take with the results.</param>
        void FetchEvent(DataSource source, String eventId, Action<ResponseStatus, IEvent> callback);
    }
}
