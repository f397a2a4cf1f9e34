/// <summary>
/// An internal class with no members.
/// </summary>
internal class EmptyStub
{
}
