/// <summary>
/// A value held by reference, so code that shares it updates one value.
/// </summary>
public class Ref<T>
{
	public T v1;
}
