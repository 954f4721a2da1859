// Chillingo's Offers SDK (the more-games corner button): never shown
public class Offers
{
	public enum OffersCornerToDisplayFrom
	{
		TopRight
	}

	public static void activateOffersUI(OffersCornerToDisplayFrom corner)
	{
	}

	public static void deactivateOffersUI()
	{
	}
}
