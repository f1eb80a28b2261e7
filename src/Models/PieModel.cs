/*
 * Plain data holder pairing a display name with a numeric size.
 */
namespace FolderVisualizer.Models
{
    public class PieModel
    {
        public double SizeValue { get; set; }
        public string Name { get; set; }
    }
}
