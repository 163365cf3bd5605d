/// <summary>
/// One style option for a slot; IsPurchased changes only through MarkAsPurchased.
/// </summary>
public class DataOfStyleOfPart
{
	public string SlotId { get; set; }
	public string StyleId { get; set; }
	public bool IsPurchased { get; private set; }
	public uint Price { get; set; }

	public void MarkAsPurchased()
	{
		IsPurchased = true;
	}
}
