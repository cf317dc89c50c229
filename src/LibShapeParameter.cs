using System;

using bririzoLib;

namespace bralaTo
{
    /// <summary>
    /// One parameter of a single shape; Value starts at the parameter's default value.
    /// </summary>
    public class LibShapeParameter : ILibShapeParameter
    {
        LibShape m_Shape;
        public LibShapeParameter(LibShape shape)
        {
            m_Shape = shape;
        }
        public Guid Id { get; set; }
        public string Code { get; set; }
        public int Type { get; set; }
        public double Value { get; set; }
    }
}
