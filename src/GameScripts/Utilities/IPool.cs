namespace GameScripts.Utilities
{
    /// <summary>
    /// free accepts object, so the compiler never checks which type is returned.
    /// </summary>
    public interface IPool
    {
        /// <summary>
        /// Return to pool the object
        /// </summary>
        void free(object value);
    }
}
