namespace Rendario.Common.StageLocationBundle
{
    /// <summary>
    /// Comparision scheme used to compare two lists of StageLocationData of each other
    /// </summary>
    public enum StageLocationDataListComparisionScheme
    {
        /// <summary>
        /// Both lists must match element by element at the same positions.
        /// </summary>
        InOrder,

        /// <summary>
        /// The lists match if they hold the same elements in any order.
        /// </summary>
        IgnoreOrder
    }
}
