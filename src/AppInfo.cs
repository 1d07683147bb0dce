/// <summary>
/// Application info sent with the login response; nothing reads it yet.
/// </summary>
public class AppInfo
{
}
