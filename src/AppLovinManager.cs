/// <summary>
/// Callbacks for showing or dismissing a creative, passing mute and action flags.
/// </summary>
public delegate void WillShowCreative(bool shouldMuteAudio);
public delegate void DidDismissCreative(bool positiveActionTaken);
