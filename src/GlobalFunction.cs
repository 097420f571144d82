/// <summary>
/// Declares IntEvent, a delegate type that takes one int and returns nothing.
/// </summary>
public class GlobalFunction
{
	public delegate void IntEvent(int value);
}
