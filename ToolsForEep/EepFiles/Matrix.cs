namespace ToolsForEep.EepFiles
{
    /// <summary>
    /// A 4x4 matrix of floats, MRowColumn; the fourth row holds the translation.
    /// </summary>
    public struct Matrix
    {
        public float M11, M12, M13, M14;
        public float M21, M22, M23, M24;
        public float M31, M32, M33, M34;
        public float M41, M42, M43, M44;

        /// <summary>
        /// A new identity matrix on every access.
        /// </summary>
        public static Matrix Identity
        {
            get
            {
                Matrix identity = new Matrix();
                identity.M11 = 1.0f;
                identity.M22 = 1.0f;
                identity.M33 = 1.0f;
                identity.M44 = 1.0f;
                return identity;
            }
        }
    }
}
