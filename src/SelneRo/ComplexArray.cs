/*
 * Pairs two double arrays, real and img, storing the references passed in.
 */
namespace SelneRo
{
    public class ComplexArray
    {
        public double[] real;//实数组
        public double[] img;//矢量数组

        public ComplexArray(double[] r, double[] i)
        {
            real = r;
            img = i;
        }
    }
}
