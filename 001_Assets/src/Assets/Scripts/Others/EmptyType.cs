/// <summary>
/// An internal class with no fields, methods or base type of its own.
/// </summary>
internal class EmptyType
{
}
