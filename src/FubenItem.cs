/// <summary>
/// Plain data holder with an id, a numeric state, open and passed flags and a chapter number,
/// stored by FubenManager.
/// </summary>
public class FubenItem
{
		public int id;
		public int state;
		public bool isOpen;
		public bool passed;
		public int chapter;
}
