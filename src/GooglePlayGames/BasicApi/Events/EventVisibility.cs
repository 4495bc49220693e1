namespace GooglePlayGames.BasicApi.Events {

/// <summary>
/// This defines the visibilty of an event.
/// </summary>
public enum EventVisibility {

    /// <summary>
    /// Hidden from player's if they haven't ever unlocked it or
    /// reached a stepping stone if there were any.
    /// </summary>
    Hidden = 1,

    /// <summary>
    /// Override a "hidden" visibility and always reveal an event.
    /// </summary>
    Revealed = 2
}
}
