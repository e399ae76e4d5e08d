namespace MelroNex
{
    public enum AxisEnum
    {
        /// <summary>
        /// Each axis has an even value and its reverse the next odd one, so value / 2 gives the
        /// axis and value % 2 the direction.
        /// </summary>
        x = 0,
        xReverse = 1,
        y = 2,
        yReverse = 3,
        z = 4,
        zReverse = 5
    }
}
