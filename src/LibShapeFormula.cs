/*
 * Stores settable code, description and formula strings alongside the shape reference handed to
 * the constructor.
 */
using bririzoLib;

namespace bralaTo
{
    public class LibShapeFormula : ILibShapeFormula
    {
        LibShape m_Shape;
        public LibShapeFormula(LibShape shape)
        {
            // The shape is stored as given, with no null check.
            m_Shape = shape;
        }
        public string Code { get; set; }
        public string Descr { get; set; }
        public string Formula { get; set; }
    }
}
