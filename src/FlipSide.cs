/// <summary>
/// The face a card turns to in a flip and ends on.
/// </summary>
public enum FlipSide
{
    Front,
    Back
}
