/// <summary>
/// Colors a chameleon can take, with Undefined as the default value.
/// </summary>
public enum ChameleonColor { 
	Undefined,
	Red,
	Blue
}
