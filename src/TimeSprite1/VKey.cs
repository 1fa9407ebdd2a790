namespace TimeSprite1
{
	/// <summary>
	/// The key codes that Form1.OnKeyPress compares.
	/// </summary>
	public enum VKey
	{
		VK_RETURN = 0x0D,
		VK_ESCAPE = 0x1B
	}
}
