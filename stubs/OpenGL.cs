/* --- STAND-IN FOR THE OpenGL BINDING THE FORM IMPORTS (namespace OpenGL) ----
        Only the gl* functions and GL_* constants that the program calls, bound with DllImport
        to Mesa's libGL.so.1, which does all the rendering. Nothing is re-implemented here.
 ---*/

using System.Runtime.InteropServices;

namespace OpenGL
{
    public static class GL
    {
        private const string LIB = "libGL.so.1";                                        // MESA'S OpenGL LIBRARY

        /* --- CONSTANTS, VALUES OF gl.h ---- */
        public const uint GL_DEPTH_BUFFER_BIT = 0x00000100;
        public const uint GL_COLOR_BUFFER_BIT = 0x00004000;
        public const uint GL_QUADS = 0x0007;
        public const uint GL_LEQUAL = 0x0203;
        public const uint GL_SRC_ALPHA = 0x0302;
        public const uint GL_ONE_MINUS_SRC_ALPHA = 0x0303;
        public const uint GL_BACK = 0x0405;
        public const uint GL_DEPTH_TEST = 0x0B71;
        public const uint GL_VIEWPORT = 0x0BA2;
        public const uint GL_BLEND = 0x0BE2;
        public const uint GL_TEXTURE_2D = 0x0DE1;
        public const uint GL_UNSIGNED_BYTE = 0x1401;
        public const uint GL_MODELVIEW = 0x1700;
        public const uint GL_PROJECTION = 0x1701;
        public const uint GL_RGBA = 0x1908;
        public const uint GL_SMOOTH = 0x1D01;
        public const uint GL_LINEAR = 0x2601;
        public const uint GL_TEXTURE_MAG_FILTER = 0x2800;
        public const uint GL_TEXTURE_MIN_FILTER = 0x2801;
        public const uint GL_BGRA = 0x80E1;

        /* --- FUNCTIONS ---- */
        [DllImport(LIB)] public static extern void glEnable(uint cap);
        [DllImport(LIB)] public static extern void glDisable(uint cap);
        [DllImport(LIB)] public static extern void glClearColor(float red, float green, float blue, float alpha);
        [DllImport(LIB)] public static extern void glClearDepth(double depth);
        [DllImport(LIB)] public static extern void glClear(uint mask);
        [DllImport(LIB)] public static extern void glDepthFunc(uint func);
        [DllImport(LIB)] public static extern void glShadeModel(uint mode);
        [DllImport(LIB)] public static extern void glBlendFunc(uint sfactor, uint dfactor);
        [DllImport(LIB)] public static extern void glMatrixMode(uint mode);
        [DllImport(LIB)] public static extern void glLoadIdentity();
        [DllImport(LIB)] public static extern void glFrustum(double left, double right, double bottom, double top, double zNear, double zFar);
        [DllImport(LIB)] public static extern void glViewport(int x, int y, int width, int height);
        [DllImport(LIB)] public static extern void glTranslatef(float x, float y, float z);
        [DllImport(LIB)] public static extern void glRotatef(float angle, float x, float y, float z);
        [DllImport(LIB)] public static extern void glBegin(uint mode);
        [DllImport(LIB)] public static extern void glEnd();
        [DllImport(LIB)] public static extern void glTexCoord2f(float s, float t);
        [DllImport(LIB)] public static extern void glVertex3f(float x, float y, float z);
        [DllImport(LIB)] public static extern void glGenTextures(int n, int[] textures);
        [DllImport(LIB)] public static extern void glDeleteTextures(int n, ref int textures);
        [DllImport(LIB)] public static extern void glBindTexture(uint target, int texture);
        [DllImport(LIB)] public static extern void glTexParameteri(uint target, uint pname, int param);
        [DllImport(LIB)] public static extern void glTexImage2D(uint target, int level, int internalformat, int width, int height, int border, uint format, uint type, System.IntPtr pixels);
        [DllImport(LIB)] public static extern void glReadBuffer(uint mode);
        [DllImport(LIB)] public static extern void glReadPixels(int x, int y, int width, int height, uint format, uint type, byte[] pixels);
        [DllImport(LIB)] public static extern void glGetIntegerv(uint pname, int[] data);
    }
}
