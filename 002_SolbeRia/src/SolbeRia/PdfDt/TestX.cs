/*
 * Wraps one integer, set by the constructor, in a public mutable field.
 */
namespace SolbeRia.PdfDt
{
    public class TestX
    {
        public int _val;

        public TestX(int val)
        {
            _val = val;
        }
    }
}
