/*
 * Holds one point as a mutable pair of double coordinates.
 */
namespace WiFiScanner
{
    class GraphPoint
    {
        public double x { get; set; }
        public double y { get; set; }
    }
}
