namespace Runtime.Model
{
    /// <summary>
    /// A value held by a model that code reads and sets through Value.
    /// </summary>
    public class ReactiveValue<T>
    {
        public T Value;

        public ReactiveValue(T value = default) => Value = value;
    }
}
