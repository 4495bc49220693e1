using System;
using System.Collections.Generic;

namespace GooglePlayGames.BasicApi.Events
{
    /// <summary>
    /// The main interface to get events defined in the Play Games console
    /// and increment events.
    /// </summary>
    public interface IEventsClient
    {
        /// <summary>Fetches all the events definitions.</summary>
        /// <para>
        /// Intended for use when building a list
        /// of events similar to the list of achievements in the res/xml json file. The normal
        /// returned dataSource value is DataSource.ReadNetworkOnly.
        /// </para>
        /// <param name="source">
        /// Data Source information for the event.
        /// </param>
        /// <param name="callback">
        /// The callback that will be invoked when we have results.
        /// </param>
        void FetchAllEvents(DataSource source, Action<ResponseStatus, List<IEvent>> callback);

        /// <summary>Loads a specific event by event id.</summary>
        /// <remarks>
        /// If this is used as part of a scheduled operation, it will return both
        /// the current state of the event. Note this should not generally be used if you
        /// are planing on doing a scheduled fetch
        /// </remarks>
        /// <param name="source">
        /// Data Source information for the event.
        /// </param>
        /// <param name="eventId">
        /// The event id to load.
        /// </param>
        /// <param name="callback">
        /// The callback that will be invoked when we have results.
        /// </param>
        void FetchEvent(DataSource source, string eventId,
            Action<ResponseStatus, IEvent> callback);

        /// <summary>Asynchronously submits the increment of an event.</summary>
        /// <param name="eventId">The event to increment.</param>
        /// <param name="stepsToIncrement">The number of steps to increment the event by.</param>
        void IncrementEvent(string eventId, uint stepsToIncrement);
    }
}
