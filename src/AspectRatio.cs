/// <summary>
/// Lists screen proportions, with Null first so it takes the default zero value.
/// </summary>
public enum AspectRatio
{
    Null,
    FourThree,
    SixteenTen,
    SixteenNine,
    TwoOne
}
