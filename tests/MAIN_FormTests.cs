/*
 * DRIVES MAIN_Form THROUGH ITS BUTTONS, ITS DEPTH CHECKBOX AND ITS FILE DIALOG, PUMPING THE
 * WINFORMS MESSAGE LOOP SO THE FORM'S TIMERS AND PAINTS RUN ON THE TEST THREAD. EACH CHECK THEN
 * READS PIXELS OR THE VIEWPORT BACK FROM THE CURRENT GL CONTEXT. THE ROTATION ANGLES ARE STATIC
 * FIELDS OF MAIN_Form, SO THE CONSTRUCTOR RESETS THEM, AND THE ASSEMBLY ATTRIBUTE RUNS THE TESTS
 * ONE AT A TIME ON THAT SHARED STATE.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using OpenGL;
using Win32;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Illusion.Tests
{
    /// <summary>
    /// EACH TEST SHOWS A NEW MAIN_Form, STOPPED AT POSE 0, AND DRIVES IT AS A USER WOULD
    /// </summary>
    public class MAIN_FormTests : IDisposable
    {
        private readonly MAIN_Form form;

        public MAIN_FormTests()
        {
            // THE ANGLES ARE STATIC TOO, SO EACH TEST STARTS AT POSE 0 WHATEVER THE LAST TEST
            // LEFT.
            MAIN_Form.xrot = MAIN_Form.yrot = MAIN_Form.zrot = 0;
            form = new MAIN_Form();
            Click("BTN_Stop");                                                          // ANIMATE IS STATIC: DON'T INHERIT IT
            form.Show();
            // LETS THE FIRST PAINTS AND TIMER TICKS BE HANDLED BEFORE A TEST READS THE FRAME.
            Pump(300);
        }

        public void Dispose()
        {
            form.Dispose();
            // HANDLES THE MESSAGES THAT DESTROYING THE WINDOWS QUEUES BEFORE THE NEXT TEST BUILDS
            // ITS FORM.
            Pump(50);
        }

        /// <summary>
        /// NOTHING ELSE RUNS THE MESSAGE LOOP HERE, SO TIMERS, PAINTS AND DIALOGS ONLY ADVANCE
        /// INSIDE THIS BUSY LOOP.
        /// </summary>
        private static void Pump(int ms)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (watch.ElapsedMilliseconds < ms)
            {
                Application.DoEvents();
            }
        }

        /// <summary>
        /// A NAME THAT IS NOT A DIRECT CHILD OF THE FORM GIVES NULL HERE AND SO A
        /// NullReferenceException.
        /// </summary>
        private void Click(string button)
        {
            ((Button)form.Controls[button]).PerformClick();
        }

        /// <summary>
        /// DEPTH FIRST, A CONTROL BEFORE ITS CHILDREN, REACHING CONTROLS NESTED IN PANELS OF THE
        /// FILE DIALOG.
        /// </summary>
        private static IEnumerable<T> All<T>(Control parent) where T : Control
        {
            foreach (Control c in parent.Controls)
            {
                if (c is T t) yield return t;
                foreach (T inner in All<T>(c)) yield return inner;
            }
        }

        /// <summary>
        /// THE FRONT BUFFER OF THE GL VIEW, RGBA
        /// </summary>
        private static byte[] Frame()
        {
            int[] viewport = new int[4];
            GL.glGetIntegerv(GL.GL_VIEWPORT, viewport);
            // FOUR BYTES A PIXEL: A 300 BY 200 VIEWPORT GIVES 240000 BYTES.
            byte[] pixels = new byte[viewport[2] * viewport[3] * 4];
            GL.glReadBuffer(GL.GL_BACK);                                               // MESA KEEPS THE SHOWN FRAME IN IT AFTER THE SWAP
            // ROWS COME BOTTOM FIRST, AND EACH PIXEL IS R, G, B, A, SO Holds READS R AT i, G AT i
            // + 1, B AT i + 2.
            GL.glReadPixels(0, 0, viewport[2], viewport[3], GL.GL_RGBA, GL.GL_UNSIGNED_BYTE, pixels);
            return pixels;
        }

        /// <summary>
        /// TRUE WHEN ANY PIXEL IS WITHIN 7 OF THE COLOUR ON EACH OF R, G AND B, ALPHA IGNORED: FOR
        /// BLUE (0, 0, 255), (3, 5, 250) MATCHES BUT (0, 0, 247) DOES NOT.
        /// </summary>
        private static bool Holds(byte[] frame, Color color)
        {
            for (int i = 0; i < frame.Length; i += 4)
            {
                if (Math.Abs(frame[i] - color.R) < 8 && Math.Abs(frame[i + 1] - color.G) < 8 && Math.Abs(frame[i + 2] - color.B) < 8)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// SHOW THE FILE DIALOG THROUGH BTN_Select AND ANSWER IT: TYPE THE NAME AND PRESS OPEN, OR CANCEL WHEN NULL;
        /// TRUE WHEN AN ERROR BOX FOLLOWED IT (CLOSED HERE)
        /// </summary>
        private bool ChooseSprite(string fileName)
        {
            // answered MARKS THE DIALOG AS ANSWERED, SO ANY LATER VISIBLE FORM ON A TICK IS TAKEN
            // FOR THE ERROR BOX.
            bool answered = false, error = false;
            // MONO'S DIALOG DEADLOCKS WHEN CLOSED WHILE IT STILL MAKES THUMBNAILS OF THE FOLDER'S PICTURES: ANSWER AFTER A SECOND
            using (Timer answer = new Timer { Interval = 1000 })
            {
                answer.Tick += delegate
                {
                    // ANY VISIBLE FORM BESIDES THE MAIN ONE: FIRST THE FILE DIALOG, LATER AN ERROR
                    // BOX.
                    Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f != form && f.Visible);
                    if (dialog == null) return;
                    if (answered)
                    {
                        error = true;
                        dialog.Close();
                        return;
                    }
                    answered = true;
                    if (fileName != null)
                    {
                        // THE FILE NAME IS TYPED INTO THE DIALOG'S ONLY EDITABLE COMBO BOX.
                        All<ComboBox>(dialog).First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = fileName;
                    }
                    // BUTTON TEXT IS COMPARED WITH ITS & MNEMONIC MARKS REMOVED.
                    All<Button>(dialog).First(b => b.Text.Replace("&", "") == (fileName == null ? "Cancel" : "Open")).PerformClick();
                };
                answer.Start();
                // BLOCKS WHILE THE DIALOG AND ANY ERROR BOX ARE SHOWN; THE TICKS ABOVE RUN IN
                // THEIR MODAL LOOPS AND END THEM.
                Click("BTN_Select");
            }
            // LETS THE VIEW REDRAW WITH THE SPRITE THAT WAS KEPT OR LOADED.
            Pump(100);
            return error;
        }

        [Fact]
        public void Start_DrawsSpriteCubeOverBackground()
        {
            // ZERO WOULD MEAN CreateControl GOT NO GLX CONTEXT, AND Frame WOULD READ NOTHING
            // USEFUL.
            Assert.NotEqual(IntPtr.Zero, (IntPtr)MAIN_Form.hGLcontrol);
            byte[] frame = Frame();
            Assert.True(Holds(frame, Color.Blue), "background colour");
            Assert.True(Holds(frame, Color.Red), "sprite colour");
        }

        [Fact]
        public void StartTurnsTheCube_StopHoldsIt()
        {
            Click("BTN_Start");
            Pump(200);
            // ALL THREE ANGLES HAVE GROWN FROM 0 WITHIN 200 MS.
            Assert.True(MAIN_Form.xrot > 0 && MAIN_Form.yrot > 0 && MAIN_Form.zrot > 0);

            Click("BTN_Stop");
            Pump(50);
            float x = MAIN_Form.xrot, y = MAIN_Form.yrot, z = MAIN_Form.zrot;
            Pump(200);
            // THE ANGLES SEEN JUST AFTER STOP MUST NOT MOVE IN THE NEXT 200 MS.
            Assert.Equal(new[] { x, y, z }, new[] { MAIN_Form.xrot, MAIN_Form.yrot, MAIN_Form.zrot });
        }

        [Fact]
        public void DepthTest_ChangesTheFrameOnlyWhereAnEarlierFaceIsInFront()
        {
            CheckBox depth = (CheckBox)form.Controls["OnOff"];
            // AT POSE 0 NO EARLIER FACE HIDES A LATER ONE, SO TURNING THE DEPTH TEST ON CHANGES
            // NOTHING; AT 180 IT MUST CHANGE THE FRAME.
            foreach (float pose in new[] { 0f, 180f })
            {
                MAIN_Form.yrot = pose;
                depth.Checked = false;
                Pump(100);
                byte[] off = Frame();
                depth.Checked = true;
                Pump(100);
                Assert.Equal(pose == 180f, !off.SequenceEqual(Frame()));
            }
        }

        [Fact]
        public void Resize_GLViewFollowsTheForm()
        {
            Control gl = Control.FromHandle(MAIN_Form.hGLcontrol);
            Rectangle before = gl.Bounds;
            form.Size += new Size(40, 30);
            Pump(200);

            // THE VIEW KEEPS ITS CORNER AND GROWS BY THE SAME 40 BY 30, AS AN ANCHOR ON ALL FOUR
            // SIDES GIVES.
            Assert.Equal(new Rectangle(before.X, before.Y, before.Width + 40, before.Height + 30), gl.Bounds);
            int[] viewport = new int[4];
            GL.glGetIntegerv(GL.GL_VIEWPORT, viewport);
            // THE VIEWPORT FOLLOWING THE NEW SIZE SHOWS THAT ResizeGLWINDOW RAN AFTER THE RESIZE.
            Assert.Equal(new[] { 0, 0, gl.Width, gl.Height }, viewport);
        }

        [Fact]
        public void Close_StopsTheTimers()
        {
            Click("BTN_Start");
            form.Close();
            Pump(50);
            float x = MAIN_Form.xrot;
            Pump(200);
            // AN UNCHANGED ANGLE OVER 200 MS SHOWS THAT NO TIMER TICKS AFTER CLOSE.
            Assert.Equal(x, MAIN_Form.xrot);
        }

        [Fact]
        public void ChangeSprite_OpenShowsTheChosenPng_CancelOrAFailedLoadKeepsIt()
        {
            string name = "green_sprite_test.png", broken = "broken_sprite_test.png";
            using (Bitmap green = new Bitmap(64, 64, PixelFormat.Format32bppArgb))
            {
                using (Graphics g = Graphics.FromImage(green)) g.Clear(Color.Lime);
                // SAVED NEXT TO THE EXECUTABLE, WHERE THE DIALOG IS EXPECTED TO OPEN.
                green.Save(Api.ExePath() + name, ImageFormat.Png);
            }
            try
            {
                ChooseSprite(name);                                                      // BARE NAME: THE DIALOG MUST OPEN IN THE EXE'S FOLDER
                Assert.True(Holds(Frame(), Color.Lime), "chosen sprite shows");
                Assert.False(Holds(Frame(), Color.Red), "old sprite gone");

                ChooseSprite(null);
                Assert.True(Holds(Frame(), Color.Lime), "sprite kept after Cancel");

                // A TEXT FILE UNDER A .png NAME, WHICH THE PICTURE LOADER CANNOT READ.
                File.WriteAllText(Api.ExePath() + broken, "not a picture");
                Assert.True(ChooseSprite(broken), "error shown");
                Assert.True(Holds(Frame(), Color.Lime), "sprite kept after a PNG that does not load");
            }
            finally
            {
                File.Delete(Api.ExePath() + name);
                File.Delete(Api.ExePath() + broken);
            }
        }
    }
}
