namespace Rendario.Common.StageLocationBundle.Helpers
{
    using System.Text.RegularExpressions;

    /// <summary>
    /// Checks names read from XML before they name a property.
    /// </summary>
    public static class PropertyNameChecker
    {
        private static readonly Regex ValidName = new Regex(@"^[\p{L}_][\p{L}\p{Nd}_]*$");

        /// <summary>
        /// A valid name starts with a letter or '_', followed by letters, digits or '_'.
        /// </summary>
        public static bool IsValid(string propertyName)
        {
            return propertyName != null && ValidName.IsMatch(propertyName);
        }
    }
}
