using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using OpenGL;
using Win32;
using GDImage;

namespace Illusion
{
    /* --- OPENGL WINFORM CLASS ---- */

    public class MAIN_Form : Form
    {
        /* --- CONSTANT CREATING WINFORM CONTROL CLASSNAME ON Z-FORM OBJECT ---- */
        private const int ID_CTRL = 100;
        private const int TIMER_MAX = 1;                                                        // NUMBER OF RENDER TIMERS

        /* --- WINFORM CONTROLS ---- */
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel GL_Template;
        private System.Windows.Forms.CheckBox OnOff;
        private System.Windows.Forms.Button BTN_Select;
        private System.Windows.Forms.Button BTN_Stop;
        private System.Windows.Forms.Button BTN_Start;
        private System.Windows.Forms.GroupBox GROUP_Use;
        private System.Windows.Forms.Label LIB_Use;
        private System.Windows.Forms.ToolTip ILLU_Tip;
        private System.Windows.Forms.PictureBox PICTURE_Wizard;

        /* --- OPENGL STATIC DATA ---- */
        private static GDImage.GI.ZGLTEXTURE[] mt = new GDImage.GI.ZGLTEXTURE[2];               // TEXTURE DATA ARRAY, 2 ITEMS
        /// <summary>
        /// Captured from Handle at the end of the constructor; StartAnimation and the timer
        /// teardown both rely on it being set first.
        /// </summary>
        public static nint hFORM_Main = IntPtr.Zero;                                            // WINFORM USER_MAIN HANDLE
        /// <summary>
        /// Stays IntPtr.Zero if class registration or control creation fails, yet resize and timer
        /// rendering still pass it on.
        /// </summary>
        public static nint hGLcontrol = IntPtr.Zero;                                            // WINFORM OpenGL CONTROL HANDLE
        private static GDImage.GI.ZGLFONT UseFont = new GDImage.GI.ZGLFONT();                   // FONT DATA, RELEASED ON DESTROY
        /// <summary>
        /// Read on every timer tick and on each render; only the START and STOP buttons change it.
        /// </summary>
        private static bool Animate = false;                                                    // FLAG IF TRUE, THE SPRITE WILL BE ANIMATED

        /* --- DATA FOR OpenGL WINFORM WINDOW ---- */
        public static float xrot;                                                               // X ROTATION
        /// <summary>
        /// Angles are in degrees, as glRotatef expects, and grow without bound while Animate is
        /// true.
        /// </summary>
        public static float yrot;                                                               // Y ROTATION
        public static float zrot;                                                               // Z ROTATION


        // vvv BASIC FORM INITIAL INIT VVV

        /// <summary>
        /// cleans up any resources being used
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// BASIC INIT INTIALISATIO WITHOUT VISUAL DESIGN TOOLS
        /// CALLED BY THE CONSTRUCTOR
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MAIN_Form));
            this.GL_Template = new System.Windows.Forms.Panel();
            this.OnOff = new System.Windows.Forms.CheckBox();
            this.BTN_Select = new System.Windows.Forms.Button();
            this.BTN_Stop = new System.Windows.Forms.Button();
            this.BTN_Start = new System.Windows.Forms.Button();
            this.GROUP_Use = new System.Windows.Forms.GroupBox();
            this.LIB_Use = new System.Windows.Forms.Label();
            this.ILLU_Tip = new System.Windows.Forms.ToolTip(this.components);
            this.PICTURE_Wizard = new System.Windows.Forms.PictureBox();
            this.GROUP_Use.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PICTURE_Wizard)).BeginInit();
            this.SuspendLayout();
            // 
            // GL_Template
            // 
            this.GL_Template.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.GL_Template.Enabled = false;
            this.GL_Template.Location = new System.Drawing.Point(7, 7);
            this.GL_Template.Name = "GL_Template";
            this.GL_Template.Size = new System.Drawing.Size(512, 512);
            this.GL_Template.TabIndex = 0;
            this.GL_Template.Visible = false;
            // 
            // OnOff
            // 
            this.OnOff.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.OnOff.AutoSize = true;
            this.OnOff.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.OnOff.ForeColor = System.Drawing.Color.RoyalBlue;
            this.OnOff.Location = new System.Drawing.Point(535, 504);
            this.OnOff.Name = "OnOff";
            this.OnOff.Size = new System.Drawing.Size(129, 17);
            this.OnOff.TabIndex = 11;
            this.OnOff.TabStop = false;
            this.OnOff.Text = "Use GL depth test";
            this.OnOff.UseVisualStyleBackColor = true;
            // 
            // BTN_Select
            // 
            this.BTN_Select.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.BTN_Select.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.BTN_Select.ForeColor = System.Drawing.Color.RoyalBlue;
            this.BTN_Select.Location = new System.Drawing.Point(537, 217);
            this.BTN_Select.Name = "BTN_Select";
            this.BTN_Select.Size = new System.Drawing.Size(124, 24);
            this.BTN_Select.TabIndex = 10;
            this.BTN_Select.TabStop = false;
            this.BTN_Select.Text = "Change SPRITE";
            this.ILLU_Tip.SetToolTip(this.BTN_Select, "Select a new sprite picture");
            this.BTN_Select.UseVisualStyleBackColor = true;
            this.BTN_Select.Click += new System.EventHandler(this.BTN_Select_Click);
            // 
            // BTN_Stop
            // 
            this.BTN_Stop.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.BTN_Stop.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.BTN_Stop.ForeColor = System.Drawing.Color.RoyalBlue;
            this.BTN_Stop.Location = new System.Drawing.Point(537, 189);
            this.BTN_Stop.Name = "BTN_Stop";
            this.BTN_Stop.Size = new System.Drawing.Size(124, 24);
            this.BTN_Stop.TabIndex = 9;
            this.BTN_Stop.TabStop = false;
            this.BTN_Stop.Text = "STOP";
            this.ILLU_Tip.SetToolTip(this.BTN_Stop, "Stop animation");
            this.BTN_Stop.UseVisualStyleBackColor = true;
            this.BTN_Stop.Click += new System.EventHandler(this.BTN_Stop_Click);
            // 
            // BTN_Start
            // 
            this.BTN_Start.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.BTN_Start.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.BTN_Start.ForeColor = System.Drawing.Color.RoyalBlue;
            this.BTN_Start.Location = new System.Drawing.Point(537, 162);
            this.BTN_Start.Name = "BTN_Start";
            this.BTN_Start.Size = new System.Drawing.Size(124, 24);
            this.BTN_Start.TabIndex = 1;
            this.BTN_Start.TabStop = false;
            this.BTN_Start.Text = "START";
            this.ILLU_Tip.SetToolTip(this.BTN_Start, "Start animation");
            this.BTN_Start.UseVisualStyleBackColor = true;
            this.BTN_Start.Click += new System.EventHandler(this.BTN_Start_Click);
            // 
            // GROUP_Use
            // 
            this.GROUP_Use.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.GROUP_Use.BackColor = System.Drawing.Color.Transparent;
            this.GROUP_Use.Controls.Add(this.LIB_Use);
            this.GROUP_Use.Location = new System.Drawing.Point(537, 250);
            this.GROUP_Use.Margin = new System.Windows.Forms.Padding(0);
            this.GROUP_Use.Name = "GROUP_Use";
            this.GROUP_Use.Padding = new System.Windows.Forms.Padding(0);
            this.GROUP_Use.Size = new System.Drawing.Size(124, 167);
            this.GROUP_Use.TabIndex = 26;
            this.GROUP_Use.TabStop = false;
            // 
            // LIB_Use
            // 
            this.LIB_Use.BackColor = System.Drawing.Color.Transparent;
            this.LIB_Use.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LIB_Use.ForeColor = System.Drawing.Color.RoyalBlue;
            this.LIB_Use.Location = new System.Drawing.Point(4, 11);
            this.LIB_Use.Name = "LIB_Use";
            this.LIB_Use.Size = new System.Drawing.Size(117, 150);
            this.LIB_Use.TabIndex = 11;
            this.LIB_Use.Text = "Transparence:\r\n\r\nLoad PNG files\r\nfrom default folder,\r\n\r\nthey are using full\r\n32-" +
    "bit ARGB colors\r\n\r\nwith\r\nvariable opacity\r\nalpha channel.\r\n";
            this.LIB_Use.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // PICTURE_Wizard
            // 
            this.PICTURE_Wizard.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.PICTURE_Wizard.BackColor = System.Drawing.Color.Transparent;
            this.PICTURE_Wizard.BackgroundImage = global::Illusion.Properties.Resources.Wizard;
            this.PICTURE_Wizard.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.PICTURE_Wizard.Location = new System.Drawing.Point(534, 14);
            this.PICTURE_Wizard.Name = "PICTURE_Wizard";
            this.PICTURE_Wizard.Size = new System.Drawing.Size(128, 128);
            this.PICTURE_Wizard.TabIndex = 27;
            this.PICTURE_Wizard.TabStop = false;
            // 
            // MAIN_Form
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoValidate = System.Windows.Forms.AutoValidate.EnablePreventFocusChange;
            this.ClientSize = new System.Drawing.Size(675, 526);
            this.Controls.Add(this.PICTURE_Wizard);
            this.Controls.Add(this.OnOff);
            this.Controls.Add(this.BTN_Select);
            this.Controls.Add(this.BTN_Stop);
            this.Controls.Add(this.BTN_Start);
            this.Controls.Add(this.GL_Template);
            this.Controls.Add(this.GROUP_Use);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(683, 560);
            this.Name = "MAIN_Form";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Illusion";
            this.Resize += new System.EventHandler(this.FORM_Main_Resize);
            this.Shown += new System.EventHandler(this.FORM_Main_Resize);
            this.Leave += new System.EventHandler(this.FORM_Main_Close);
            this.GROUP_Use.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.PICTURE_Wizard)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Builds the form, creates the GL child control over the hidden template panel, loads both
        /// textures, sets fixed GL state and starts the render timer.
        /// </summary>
        public MAIN_Form()
        {
            InitializeComponent();

          /* --- ARM OPENGL WINDOW ---- */

            // REGISTER THE GL WINDOW CLASS
            if (GI.RegisterGLImageClass())                                                      //REGISTER CLASSNAME WITH CALLBACK PROCESS
            {
                // The hidden, disabled GL_Template panel only supplies parent, position and size
                // for the GL control.
                hGLcontrol = GI.CreateControl(GL_Template, ID_CTRL);                            //CREATE CONTROL AS CHILD OF OTHER TEMPLATE CONTROL

                if (hGLcontrol != IntPtr.Zero)
                {
                /* --- INITIAL SETTINGS OF THE TEXTURE STRUCTS ---- */


                    mt[0].FullName = Api.ExePath() + "ilaero.png";      // IlAERO = MY SPACESHIP SPRITE, PATH ONLY USING PNG FILES
                    // Slot 0 is always the sprite drawn on the cube; slot 1 is always the
                    // background quad.
                    mt[0].ID = 10;                                      // TEXTURE ID

                    mt[1].FullName = Api.ExePath() + "ilvista.jpg";     // BACKGROUND IMAGE; ILVISTA
                    mt[1].ID = 20;                                      // TEXTURE ID

                    // Texture names must be generated before loading, since the loader receives mt
                    // with the Texture fields already filled in.
                    SetGenTextures(2);  // INTERNAL SPECIAL PROCESS GENERATING 2 GL TEXTURE NAMES

                // THE TEXTURE ARRAY IS COPIED HERE AND PASSED BY REF TO THE LOADER

                    GI.ZGLTEXTURE[] tarray = new GI.ZGLTEXTURE[mt.Length];

                    // Element-by-element copy into a separate array passed by ref; mt itself is
                    // not refreshed from tarray afterwards.
                    for(int i = 0; i < mt.Length; i++)      // COPY STRUCTS
                    {
                        tarray[i] = mt[i];                  // COPY AND ASSIGN
                    }

                /* --- LOAD ALL TEXTURE FILES AS 32-BIT GL TEXTURES ---- */

                    if (GI.CreateMutiple32BitGLtextures(ref tarray, mt.Length) == 0)        // LOAD PNG INTO GL
                    {


                    /* --- GENERAL GRAPHICS RENDERING CONFIGURATION WITH OPENGL WINDOW ---- */

                        OpenGL.GL.glEnable(OpenGL.GL.GL_TEXTURE_2D);                                 // SUPPORT FOR 2D TEXTURE
                        // All GL state below is set only when the textures load with a zero
                        // result; otherwise rendering runs with default GL state.
                        OpenGL.GL.glClearColor(1.0f, 1.0f, 1.0f, 1f);                               // WHITE BACKGROUND; 4 PARAM ARE RGBA COLORS FOR CLEARING; USING 1 IS OPACITY FULL COLOR
                        OpenGL.GL.glClearDepth(1.0f);                                               // DEPTH BUFFER CLEAR VALUE
                        // With GL_LEQUAL and a depth clear of 1.0, fragments at the far plane
                        // still pass when depth testing is switched on.
                        OpenGL.GL.glDepthFunc(OpenGL.GL.GL_LEQUAL);                                 // GL_LEQUAL = PASS IF NEARER OR EQUAL

                        OpenGL.GL.glShadeModel(OpenGL.GL.GL_SMOOTH);                                // SMOOTH GRAPHICS 3D ENVIRONMENTS
                        OpenGL.GL.glMatrixMode(OpenGL.GL.GL_PROJECTION);                            // PROJECTION MATRIX MODE

                    /* --- ENABLE BLENDING OF THE NO PAINTABLE AREA WITH THE TEXTURE BACKGROUND

                            CONSIDERING THAT THE SPRITE HAS ALPHA CHANNEL TRANSPARENT AREA VALUES,
                            BLENDING MUST BE ENABLED TO MAKE THOSE AREAS SHOW THE BACKGROUND
                     ---*/
                        OpenGL.GL.glEnable(OpenGL.GL.GL_BLEND);                                     // GL_BLEND CALL
                        // Example: a sprite texel with alpha 0.25 contributes 25 percent of its
                        // color over 75 percent of what is already drawn.
                        OpenGL.GL.glBlendFunc(                                                      // GL_BLENDING TYPE
                                      OpenGL.GL.GL_SRC_ALPHA,                                       // SOURCE IS WEIGHTED BY ITS ALPHA
                                      OpenGL.GL.GL_ONE_MINUS_SRC_ALPHA);                            // DESTINATION IS WEIGHTED BY 1 - SOURCE ALPHA

                        // Sets the folder that GI.LoadDialog uses; BTN_Select_Click sets it again
                        // before every dialog.
                        GI.LoadSavePath(Api.ExePath(),true);                                                  // SAVE_LOAD FUNCTIONS NEED SAVEPATH, REQUIRMENT
                    }
                }
            }

        /* --- APPLICATION AND WINDOWS HANDLE FOR USING API PROCESSES ---- */

            hFORM_Main = Handle;                                            // STORE USER_MAIN WINDOW HANDLE

         
            /* --- ANIMATION SETTING ---- */
            StartAnimation();

        }


        /// <summary>
        /// GENERATE GL TEXTURE NAMES AND STORE THEM IN THE TEXTURE STRUCTS
        /// </summary>
        /// <param name="n">NUMBER OF TEXTURES</param>
        private void SetGenTextures(int n)
        {
            // Receives n names from glGenTextures; n must be at least mt.Length or the copy loop
            // below indexes past the end.
            int[] tarray = new int[n];                      // CREATE ARRAY ONLY FOR OPENGL; BASIC C++ OPENGL CONCEPT OF USING

            OpenGL.GL.glGenTextures(n, tarray);             // BASIC GL INVOCATION TO CREATE TEXTURE, N IS NUMBER OF TEXTURES AVAILALBE

            for (int i = 0; i < mt.Length; i++)
            {
                mt[i].Texture = tarray[i];                  // COPY GL TEXTURE OBJECTS TO NAMED ONE
            }
        }


        /// <summary>
        /// START APP ON TIMER MAX1
        /// </summary>
        private void StartAnimation()
        {
            for (int i = 0; i < TIMER_MAX; i++)
            {
                // Timer IDs run from 1 to TIMER_MAX; KillTimer in DisposeGL uses the same i + 1
                // numbering, so both loops must change together.
                Api.SetTimer(hFORM_Main, i + 1, 0, null);       // LIST OF TIMER CAN USED, FROM 1 TO TIMER_MAX; 0 = MAX SPEED
            }
        }

        /// <summary>
        /// OVERRIDE CLASS TEMPLATE FORM TO USE TIMER
        /// </summary>
        /// <param name="m"></param>
        protected override void WndProc(ref Message m)

        {
            int Msg = m.Msg;

            // Stops the timers and frees the font before the window goes away, so no WM_TIMER
            // render runs against a destroyed window.
            if (Msg == Win32.Win32.WM_DESTROY)
            {
                DisposeGL();
            }
            else

            if (Msg == Win32.Win32.WM_TIMER)
            {
                // Timer messages are consumed here and never reach the base WndProc.
                RenderOpenGL(hGLcontrol);

                m.Result = IntPtr.Zero;
                return;
            }

            base.WndProc(ref m);

        }

        /// <summary>
        /// DISPOSE TIMER
        /// </summary>
        private void DisposeGL()
        {
            for (int i = 0; i < TIMER_MAX; i++)
            {
                Api.KillTimer(hFORM_Main, i + 1);
            }

            GI.DeleteGLFont(ref UseFont);

        }

        /// <summary>
        /// RENDERING ANIMATED 3D FORM OBJECT
        /// </summary>
        /// <param name="hContainer"></param>
        private void RenderOpenGL(nint hContainer)
        {
        /* --- ENABLE/DISABLE Z AXIS DEPTH TEST IN OPENGL
                Is a test in the Z axis, that runs after the alpha test, and before writing the fragment's
                data into a framebuffer. In this test you specify a comparison function (GL_NEVER, GL_LESS,
                GL_EQUAL, GL_LEQUAL, GL_GREATER, GL_NOTEQUAL, GL_GEQUAL, GL_ALWAYS), which determines
                when the Z test will pass and the buffer update is performed.
         ---*/
            if (OnOff.Checked == true)                                      // TEST IF CHECKBOX IS SET BY USER
            {                                                               // DEPTH TEST IN TERMS OF "Z" AXIS
                // The checkbox is read every frame, so toggling it takes effect on the next render
                // without any other handling.
                OpenGL.GL.glEnable(OpenGL.GL.GL_DEPTH_TEST);
            } else
            {
                OpenGL.GL.glDisable(OpenGL.GL.GL_DEPTH_TEST);
            }

        // --- Clear Color Buffer, Depth Buffer ---

            OpenGL.GL.glClear(OpenGL.GL.GL_COLOR_BUFFER_BIT | OpenGL.GL.GL_DEPTH_BUFFER_BIT);
            // Resets the matrix each frame; otherwise the translate and rotations below would pile
            // up from frame to frame.
            OpenGL.GL.glLoadIdentity();                                     // Reset The View

            // The background is drawn first at z = -60 so the blended sprite has a background
            // behind it; with depth testing off, draw order alone decides what covers what.
            OpenGL.GL.glBindTexture(OpenGL.GL.GL_TEXTURE_2D, mt[1].Texture);        // BIND BACKGROUND TEXTURE

        /* --- BACKGROUND QUAD FAR BEHIND THE CUBE ---*/
            OpenGL.GL.glBegin(OpenGL.GL.GL_QUADS);                                  // START RENDERING QUADS
                // Background quad
                OpenGL.GL.glTexCoord2f(0.0f, 0.0f); OpenGL.GL.glVertex3f(-25.0f, -25.0f, -60.0f);
                // The quad spans 50 by 50 units at depth 60, large enough to fill the view behind
                // the cube.
                OpenGL.GL.glTexCoord2f(1f, 0.0f); OpenGL.GL.glVertex3f(25f, -25f, -60.0f);
                OpenGL.GL.glTexCoord2f(1f, 1f); OpenGL.GL.glVertex3f(25f, 25.0f, -60.0f);
                OpenGL.GL.glTexCoord2f(0.0f, 1f); OpenGL.GL.glVertex3f(-25.0f, 25.0f, -60.0f);
            OpenGL.GL.glEnd();                                                               // END QUADS


            OpenGL.GL.glBindTexture(OpenGL.GL.GL_TEXTURE_2D, mt[0].Texture);        // BIND SPRITE TEXTURE
            // Moves the cube 5 units into the screen, in front of the background at -60.
            OpenGL.GL.glTranslatef(0.0f, 0.0f, -5.0f);                              // 3D position

            // Rotations apply in X, Y, Z order about the cube's own centre, after the translation.
            OpenGL.GL.glRotatef(xrot, 1.0f, 0f, 0f);                                // ROTATE IT AROUND THE X AXIS
            OpenGL.GL.glRotatef(yrot, 0f, 1.0f, 0f);                                // ROTATE IT AROUND THE Y AXIS
            OpenGL.GL.glRotatef(zrot, 0f, 0f, 1.0f);                                // ROTATE IT AROUND THE Z AXIS

            // Six faces, each spanning -1 to 1 on every axis, each carrying the full sprite
            // texture.
            OpenGL.GL.glBegin(OpenGL.GL.GL_QUADS);                                  // START RENDERING 3D CUBE

                // Back Face
                OpenGL.GL.glTexCoord2f(1f, 0.0f); OpenGL.GL.glVertex3f(-1f, -1f, -1f);
                OpenGL.GL.glTexCoord2f(1f, 1f); OpenGL.GL.glVertex3f(-1f, 1f, -1f);
                OpenGL.GL.glTexCoord2f(0.0f, 1f); OpenGL.GL.glVertex3f(1f, 1f, -1f);
                OpenGL.GL.glTexCoord2f(0.0f, 0.0f); OpenGL.GL.glVertex3f(1f, -1f, -1f);

                // Bottom Face
                OpenGL.GL.glTexCoord2f(1f, 1f); OpenGL.GL.glVertex3f(-1f, -1f, -1f);
                OpenGL.GL.glTexCoord2f(0.0f, 1f); OpenGL.GL.glVertex3f(1f, -1f, -1f);
                OpenGL.GL.glTexCoord2f(0.0f, 0.0f); OpenGL.GL.glVertex3f(1f, -1f, 1f);
                OpenGL.GL.glTexCoord2f(1f, 0.0f); OpenGL.GL.glVertex3f(-1f, -1f, 1f);

                // Right face
                OpenGL.GL.glTexCoord2f(1f, 0.0f); OpenGL.GL.glVertex3f(1f, -1f, -1f);
                OpenGL.GL.glTexCoord2f(1f, 1f); OpenGL.GL.glVertex3f(1f, 1f, -1f);
                OpenGL.GL.glTexCoord2f(0.0f, 1f); OpenGL.GL.glVertex3f(1f, 1f, 1f);
                OpenGL.GL.glTexCoord2f(0.0f, 0.0f); OpenGL.GL.glVertex3f(1f, -1f, 1f);

                // Left Face
                OpenGL.GL.glTexCoord2f(0.0f, 0.0f); OpenGL.GL.glVertex3f(-1f, -1f, -1f);
                OpenGL.GL.glTexCoord2f(1f, 0.0f); OpenGL.GL.glVertex3f(-1f, -1f, 1f);
                OpenGL.GL.glTexCoord2f(1f, 1f); OpenGL.GL.glVertex3f(-1f, 1f, 1f);
                OpenGL.GL.glTexCoord2f(0.0f, 1f); OpenGL.GL.glVertex3f(-1f, 1f, -1f);

                // Top Face
                OpenGL.GL.glTexCoord2f(0.0f, 1f); OpenGL.GL.glVertex3f(-1f, 1f, -1f);
                OpenGL.GL.glTexCoord2f(0.0f, 0.0f); OpenGL.GL.glVertex3f(-1f, 1f, 1f);
                OpenGL.GL.glTexCoord2f(1.0f, 0.0f); OpenGL.GL.glVertex3f(1f, 1f, 1f);
                OpenGL.GL.glTexCoord2f(1f, 1f); OpenGL.GL.glVertex3f(1f, 1f, -1f);

                // Front Face
                OpenGL.GL.glTexCoord2f(0.0f, 0.0f); OpenGL.GL.glVertex3f(-1f, -1f, 1f);
                OpenGL.GL.glTexCoord2f(1f, 0.0f); OpenGL.GL.glVertex3f(1f, -1f, 1f);
                OpenGL.GL.glTexCoord2f(1.0f, 1f); OpenGL.GL.glVertex3f(1f, 1f, 1f);
                OpenGL.GL.glTexCoord2f(0.0f, 1f); OpenGL.GL.glVertex3f(-1f, 1f, 1f);
            OpenGL.GL.glEnd();

        // --- FINISH DRAWING ---

            GI.UpdateGLWindow(hContainer);                              // UPDATE WINDOW IN STATIC CLASS

            // Angles advance only after a frame is drawn, so STOP freezes the cube at its last
            // drawn pose.
            if (Animate == true)
            {
                // Example: at 0.3 degrees per tick, one full turn about X takes 1200 timer ticks.
                xrot += 0.3f;                                           // caution with decimal float point here!
                yrot += 0.2f;
                zrot += 0.4f;
            }

        }


        /// <summary>
        /// WHEN FORM IS CLOSING
        /// </summary>
        private void FORM_Main_Close(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// RESIZE OPENGL CONTROL ON REGULAR WINFORM TEMPLATE
        /// </summary>
        private void FORM_Main_Resize(object sender, EventArgs e)
        {

            // Keeps the GL child window over the anchored template panel, which follows the form
            // while resizing.
            Api.MoveWindow(hGLcontrol, GL_Template.Location.X, GL_Template.Location.Y,
                             GL_Template.Width, GL_Template.Height, true);


            // The GL view must match the new control size before the frame below is drawn.
            GI.ResizeGLWindow(hGLcontrol);                                  // ADJUST OPENGL VIEW TO THE NEW SIZE

            RenderOpenGL(hGLcontrol);
        }

        /// <summary>
        /// START RENDERING 3D ANIMATED OBJECT
        /// </summary>
        private void BTN_Start_Click(object sender, EventArgs e)
        {
            Animate = true;
        }

        /// <summary>
        /// CHANGE SPRITE
        /// </summary>
        private void BTN_Select_Click(object sender, EventArgs e)
        {
            // Resets the dialog folder to the executable's folder each time the dialog opens.
            GI.LoadSavePath(Api.ExePath(), true);
            string sel = GI.LoadDialog(hFORM_Main);

            // A null result means the dialog returned no file, so the current sprite texture stays
            // in place.
            if (sel != null)
            {
                string old = mt[0].FullName;                            // PREVIOUS SPRITE, RELOADED IF THE NEW ONE FAILS

                // Only the sprite's texture name is freed; the background in slot 1 keeps its
                // name.
                GL.glDeleteTextures(1, ref mt[0].Texture);              // FREE PREVIOUS SPRITE TEXTURE AREA TO GET MEMORY AVAIABLE
                mt[0].FullName = sel;                                   // NEW SPRITE FULLNAME, PATH + PNG FILENAME

                GI.ZGLTEXTURE[] tarray = new GI.ZGLTEXTURE[mt.Length];

                for (int i = 0; i < mt.Length; i++)
                {
                    tarray[i] = mt[i];
                }

                // Both slots are handed to the loader again, so the background is loaded again
                // along with the new sprite.
                if (GI.CreateMutiple32BitGLtextures(ref tarray, mt.Length) == 0)        // LOAD NEW PNG INTO GL
                {
                    // Draws at once so the new sprite shows even while the animation is stopped.
                    RenderOpenGL(hGLcontrol);
                }
                else
                {
                    // The previous sprite's texture is already freed: load it again and tell the user.
                    mt[0].FullName = tarray[0].FullName = old;                          // BACK TO THE PREVIOUS SPRITE
                    GI.CreateMutiple32BitGLtextures(ref tarray, mt.Length);
                    RenderOpenGL(hGLcontrol);
                    MessageBox.Show(this, "Cannot load " + sel, "Change SPRITE", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// STOP RENDERING ANIMATED OBJECT
        /// </summary>
        private void BTN_Stop_Click(object sender, EventArgs e)
        {
            Animate = false;
        }
    }
}
