/// <summary>
/// The always-present object that runs coroutines for static code.
/// </summary>
public class Universe : Manager<Universe>
{
}
