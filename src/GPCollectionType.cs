/// <summary>
/// Collection types
/// </summary>
 public enum GPCollectionType
{
        /// <summary>
        /// GLOBAL is 0 and so is the default collection.
        /// </summary>
        GLOBAL,
        FRIENDS
}
