/* --- STAND-IN FOR THE GL WINDOW AND TEXTURE LIBRARY THE FORM IMPORTS (namespace GDImage) ----
        The GL control is a WinForms control whose X window gets a GLX context (libGL.so.1) on
        Mono's own X connection; pictures are read with System.Drawing. Calls with a zero handle
        do nothing.
 ---*/

using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using OpenGL;

namespace GDImage
{
    public class GI
    {
        private const double FOVY = 45.0;                                               // VERTICAL FIELD OF VIEW IN DEGREES
        private const double NEAR = 0.1;                                                // NEAR CLIPPING PLANE
        private const double FAR = 100.0;                                               // FAR CLIPPING PLANE, BEHIND THE BACKGROUND AT 60
        private const long VisualIDMask = 0x1;                                          // XGetVisualInfo: MATCH THE VISUAL ID
        private static string savePath = "";                                            // FOLDER KEPT FOR LoadDialog

        /// <summary>
        /// TEXTURE DATA: PICTURE FILE, APPLICATION ID AND GL TEXTURE NAME
        /// </summary>
        public struct ZGLTEXTURE
        {
            public string FullName;
            public int ID;
            public int Texture;
        }

        /// <summary>
        /// GL FONT DATA; THIS PROGRAM CREATES NO FONT, SO IT HOLDS NOTHING
        /// </summary>
        public struct ZGLFONT
        {
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct XVisualInfo
        {
            public nint visual;
            public nint visualid;
            public int screen, depth, c_class;
            public nint red_mask, green_mask, blue_mask;
            public int colormap_size, bits_per_rgb;
        }

        [DllImport("libX11.so.6")] private static extern int XDefaultScreen(nint display);
        [DllImport("libX11.so.6")] private static extern nint XDefaultVisual(nint display, int screen);
        [DllImport("libX11.so.6")] private static extern nint XVisualIDFromVisual(nint visual);
        [DllImport("libX11.so.6")] private static extern nint XGetVisualInfo(nint display, long mask, ref XVisualInfo template, out int count);
        [DllImport("libX11.so.6")] private static extern int XFree(nint data);
        [DllImport("libGL.so.1")] private static extern bool glXQueryExtension(nint display, out int errorBase, out int eventBase);
        [DllImport("libGL.so.1")] private static extern nint glXCreateContext(nint display, nint visualInfo, nint shareList, bool direct);
        [DllImport("libGL.so.1")] private static extern bool glXMakeCurrent(nint display, nint drawable, nint context);
        [DllImport("libGL.so.1")] private static extern void glXDestroyContext(nint display, nint context);
        [DllImport("libGL.so.1")] private static extern void glXSwapBuffers(nint display, nint drawable);

        /// <summary>
        /// MONO'S OWN X CONNECTION, ON WHICH THE WINFORMS WINDOWS LIVE
        /// </summary>
        private static nint Display
        {
            get
            {
                return (nint)typeof(Control).Assembly.GetType("System.Windows.Forms.XplatUIX11").GetField("DisplayHandle", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            }
        }

        /// <summary>
        /// THE GL CONTROL: PAINTS NOTHING ITSELF, OWNS THE GLX CONTEXT OF ITS X WINDOW
        /// </summary>
        private class GLCONTROL : Control
        {
            public nint Context;

            public GLCONTROL()
            {
                SetStyle(ControlStyles.Opaque | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint, true);
            }

            protected override void OnHandleDestroyed(EventArgs e)
            {
                glXMakeCurrent(Display, IntPtr.Zero, IntPtr.Zero);
                glXDestroyContext(Display, Context);
                base.OnHandleDestroyed(e);
            }
        }

        /// <summary>
        /// TRUE WHEN THE X DISPLAY OFFERS GLX
        /// </summary>
        public static bool RegisterGLImageClass()
        {
            return glXQueryExtension(Display, out _, out _);
        }

        /// <summary>
        /// CREATE THE GL CONTROL OVER THE TEMPLATE, IN THE TEMPLATE'S PARENT, WITH ITS CONTEXT CURRENT
        /// </summary>
        public static nint CreateControl(Control template, int id)
        {
            Control parent = template.Parent;
            GLCONTROL control = new GLCONTROL();
            control.Bounds = template.Bounds;
            control.Anchor = template.Anchor;
            parent.Controls.Add(control);
            control.CreateControl();

            int screen = XDefaultScreen(Display);
            XVisualInfo wanted = new XVisualInfo { visualid = XVisualIDFromVisual(XDefaultVisual(Display, screen)) };
            nint visualInfo = XGetVisualInfo(Display, VisualIDMask, ref wanted, out _);
            control.Context = glXCreateContext(Display, visualInfo, IntPtr.Zero, true);
            XFree(visualInfo);
            if (control.Context == IntPtr.Zero || !glXMakeCurrent(Display, control.Handle, control.Context))
            {
                parent.Controls.Remove(control);
                control.Dispose();
                return IntPtr.Zero;
            }

            /* --- MONO'S LAYOUT LEAVES HIDDEN CONTROLS OUT OF ANCHORING: KEEP THE TEMPLATE FOLLOWING
                    ITS PARENT AS WINDOWS DOES, AT THE DISTANCES MONO KEEPS FOR IT, BEFORE THE PARENT'S
                    Resize EVENT READS IT ---*/
            Type element = typeof(Control).Assembly.GetType("System.Windows.Forms.Layout.IArrangedElement");
            PropertyInfo distanceRight = element.GetProperty("DistanceRight");                  // KEPT BY MONO FROM THE TEMPLATE'S BOUNDS
            PropertyInfo distanceBottom = element.GetProperty("DistanceBottom");
            parent.Layout += delegate
            {
                Rectangle r = template.Bounds;
                int right = parent.ClientSize.Width - (int)distanceRight.GetValue(template);
                int bottom = parent.ClientSize.Height - (int)distanceBottom.GetValue(template);
                if ((template.Anchor & AnchorStyles.Right) != 0)
                {
                    if ((template.Anchor & AnchorStyles.Left) != 0) r.Width = right - r.X;
                    else r.X = right - r.Width;
                }
                if ((template.Anchor & AnchorStyles.Bottom) != 0)
                {
                    if ((template.Anchor & AnchorStyles.Top) != 0) r.Height = bottom - r.Y;
                    else r.Y = bottom - r.Height;
                }
                template.Bounds = r;
            };
            return control.Handle;
        }

        /// <summary>
        /// LOAD EACH FullName AS A 32-BIT ARGB GL TEXTURE INTO ITS Texture NAME; 0 WHEN ALL LOADED, ELSE THE NUMBER THAT FAILED
        /// </summary>
        public static int CreateMutiple32BitGLtextures(ref ZGLTEXTURE[] textures, int count)
        {
            int failed = 0;
            for (int i = 0; i < count; i++)
            {
                try
                {
                    using (Bitmap picture = new Bitmap(textures[i].FullName))
                    using (Bitmap image = picture.Clone(new Rectangle(Point.Empty, picture.Size), PixelFormat.Format32bppArgb))
                    {
                        image.RotateFlip(RotateFlipType.RotateNoneFlipY);                   // FIRST TEXTURE ROW IS THE PICTURE'S BOTTOM
                        BitmapData data = image.LockBits(new Rectangle(Point.Empty, image.Size), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
                        GL.glBindTexture(GL.GL_TEXTURE_2D, textures[i].Texture);
                        GL.glTexParameteri(GL.GL_TEXTURE_2D, GL.GL_TEXTURE_MIN_FILTER, (int)GL.GL_LINEAR);
                        GL.glTexParameteri(GL.GL_TEXTURE_2D, GL.GL_TEXTURE_MAG_FILTER, (int)GL.GL_LINEAR);
                        GL.glTexImage2D(GL.GL_TEXTURE_2D, 0, (int)GL.GL_RGBA, image.Width, image.Height, 0,
                                        GL.GL_BGRA, GL.GL_UNSIGNED_BYTE, data.Scan0);   // GDI+ ARGB IS BGRA IN MEMORY
                        image.UnlockBits(data);
                    }
                }
                catch (Exception)                                                       // MISSING FILE OR NOT A PICTURE
                {
                    failed++;
                }
            }
            return failed;
        }

        /// <summary>
        /// VIEWPORT TO THE CONTROL'S SIZE, 45 DEGREE PERSPECTIVE; LEAVES THE MODELVIEW MATRIX CURRENT
        /// </summary>
        public static void ResizeGLWindow(nint hControl)
        {
            Control control = Control.FromHandle(hControl);
            if (control == null)
            {
                return;
            }
            int width = control.ClientSize.Width;
            int height = Math.Max(control.ClientSize.Height, 1);
            double top = NEAR * Math.Tan(FOVY * Math.PI / 360.0);
            double right = top * width / height;

            GL.glViewport(0, 0, width, height);
            GL.glMatrixMode(GL.GL_PROJECTION);
            GL.glLoadIdentity();
            GL.glFrustum(-right, right, -top, top, NEAR, FAR);
            GL.glMatrixMode(GL.GL_MODELVIEW);
            GL.glLoadIdentity();
        }

        /// <summary>
        /// SHOW THE FRAME JUST DRAWN
        /// </summary>
        public static void UpdateGLWindow(nint hControl)
        {
            if (Control.FromHandle(hControl) is GLCONTROL)
            {
                glXSwapBuffers(Display, hControl);
            }
        }

        /// <summary>
        /// KEEP THE FOLDER THAT LoadDialog OPENS IN
        /// </summary>
        public static void LoadSavePath(string path, bool keep)
        {
            if (keep)
            {
                savePath = path;
            }
        }

        /// <summary>
        /// OPEN FILE DIALOG FOR PNG FILES, OWNED BY THE WINDOW; FULL PATH CHOSEN, OR NULL WHEN CANCELLED
        /// </summary>
        public static string LoadDialog(nint hOwner)
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.InitialDirectory = savePath;
                dialog.Filter = "PNG files (*.png)|*.png";
                return dialog.ShowDialog(Control.FromHandle(hOwner)) == DialogResult.OK ? dialog.FileName : null;
            }
        }

        /// <summary>
        /// RELEASE WHAT THE FONT HOLDS
        /// </summary>
        public static void DeleteGLFont(ref ZGLFONT font)
        {
            font = new ZGLFONT();
        }
    }
}
