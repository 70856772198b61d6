/*
 * Declares one contract: implementers receive an Option through UpdateOption.
 */
using IxreZa.GenerateSQL;
using IxreZa.SpatialIntersection;
using DiversityWorkbench;
using System.Windows.Forms;

namespace IxreZa.SQL
{
    public interface iSQL
    {
        void UpdateOption(Option option);
    }
}
