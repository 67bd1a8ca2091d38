/// <summary>
/// Maps named spare leaves to fixed integer codes; GrandmaTeeth and BigFour share 616, so that
/// value can't tell them apart.
/// </summary>
public enum SpareConversions
{
	Bucket1 = 154,
	Bucket2 = 308,
	Bucket3 = 23,
	ClothesLine1 = 75,
	ClothesLine2 = 549,
	XmasTree1 = 580,
	XmasTree2 = 322,
	Cincinati = 640,
	BabySplit1 = 66,
	BabySplit2 = 516,
	GrandmaTeeth = 616,
	GreekChurch1 = 744,
	GreekChurch2 = 872,
	Kresge = 80,
	Lily = 592,
	BedPost = 576,
	BigFour = 616,
	DimeStore = 528
}
