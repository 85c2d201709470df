/// <summary>
/// Picks a share panel's variant; Scenes builds one panel for each.
/// </summary>
public enum ShareCountry {
	China, Other
}
