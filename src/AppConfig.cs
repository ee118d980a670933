/// <summary>
/// The application's settings, handed to the screens with the other configs; it holds none yet.
/// </summary>
[System.Serializable]
public class AppConfig {
}
