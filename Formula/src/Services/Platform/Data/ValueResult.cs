namespace Formula.Services.Platform.Data
{
    /// <summary>
    /// An answer that is a single value: <c>{"value": ...}</c>.
    /// </summary>
    public class ValueResult<T>
    {
        public T Value { get; set; }
    }
}
