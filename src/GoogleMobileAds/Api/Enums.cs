/*
 * Ad enums: banner screen positions, user gender, and one native ad type.
 */
namespace GoogleMobileAds.Api
{
	public enum AdPosition
	{
		Top,
		Bottom,
		TopLeft,
		TopRight,
		BottomLeft,
		BottomRight,
		Center,
	}

	public enum Gender
	{
		Unknown,
		Male,
		Female,
	}

	public enum NativeAdType
	{
		CustomTemplate,
	}
}
