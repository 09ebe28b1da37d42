/*
 * End-of-game screen that shows a result banner chosen by the static wwin flag, plus a button back
 * to the main menu. The constructor builds three named particle systems once; each Update feeds
 * new particles into the emitter and spark systems at a fixed point and advances all of them. When
 * wwin is false the particles are drawn over the background and banner. When it is true, the game
 * background is drawn tinted instead and particles still update but are not drawn. wwin must be
 * set before activation, because the banner texture and its rectangle are chosen there.
 */
using GDS.Monogame.ParticleSystem;


namespace halmavs2015.screens.FormWin {
	class FormWin : PhantomEngine2D.ScreenManager.Screen {
		const int MarginVert = 140;

		PhantomEngine2D.GUI.GuiManager gm;
		Microsoft.Xna.Framework.Matrix globalTransformationMatrix = Microsoft.Xna.Framework.Matrix.Identity;
		Microsoft.Xna.Framework.Graphics.GraphicsDevice graphicsDevice;
		Microsoft.Xna.Framework.Vector2 emitPosition = new Microsoft.Xna.Framework.Vector2(240, 170);
		ParticleSystemManager ParticleManager;

		PhantomEngine2D.GUI.ContentButton button_return;
		Microsoft.Xna.Framework.Graphics.Texture2D wintext;
		/// <summary>
		/// Centred 480-wide banner: on a 480-pixel-wide screen, 480/2 - 240 gives x = 0, with y 430
		/// and height 154. Computed at construction, so the screen size must already be known.
		/// </summary>
		Microsoft.Xna.Framework.Rectangle wintextRect = new Microsoft.Xna.Framework.Rectangle(Commons.ScreenSize.Width / 2 - 240, 430, 480, 154);
		/// <summary>
		/// Public and static; read both when the screen activates and on every Draw.
		/// </summary>
		public static bool wwin;

		public FormWin(Microsoft.Xna.Framework.Graphics.GraphicsDevice graphicsDevice)
			: base("FormWin") {
			this.graphicsDevice = graphicsDevice;
			gm = new    PhantomEngine2D.GUI.GuiManager(graphicsDevice, Commons.ScreenSize);
			wintext = ContentData.whitewon;
			ParticleManager = new ParticleSystemManager();

			var smokeHost = new ParticleSystemHost(
					"Smoke",
					new ParticleSystem(
							10,
							ContentData.smoke,
							20,
							100,
							0.1f,
							1,
							0.1f,
							1,
							0.1f,
							1,
							-1,
							1,
							0.1f,
							1,
							true,
							new Microsoft.Xna.Framework.Color[] { Microsoft.Xna.Framework.Color.Black },
							Microsoft.Xna.Framework.MathHelper.ToRadians(-90),
							1,
							0f,
							0.1f,
							0.1f,
							0f
					)
			);
			// Embed the fxFlame effect into the smoke host.
			smokeHost.Effects = new System.Collections.Generic.List<object> {
				new fxFlame(50, 10, -90, 30, 100)
			};
			// Update finds the emitter and spark systems by these host names; the smoke system is
			// registered but gets no particles from this class.
			ParticleManager.Add(smokeHost);

			ParticleManager.Add(
					new ParticleSystemHost(
							"Emitter",
							new ParticleSystem(
									10,
									ContentData.dot,
									100,
									500,
									0.1f,
									3,
									0.1f,
									300,
									0.1f,
									100,
									0.1f,
									1,
									0.1f,
									0.75f,
									false,
									Microsoft.Xna.Framework.Color.Red,
									1,
									0f
							)
					)
			);

			ParticleManager.Add(
					new ParticleSystemHost(
							"Spark",
							new ParticleSystem(
									10,
									ContentData.dot,
									5,
									15,
									0.02f,
									0.9f,
									0.4f,
									100,
									0.1f,
									100,
									0.1f,
									1,
									0.1f,
									3,
									false,
									new Microsoft.Xna.Framework.Color[] { Microsoft.Xna.Framework.Color.OrangeRed, Microsoft.Xna.Framework.Color.Blue },
									-1,
									1,
									1,
									5,
									1,
									0f
							)
					)
			);
		}
		public override bool OnActivateScreen() {
			// Recomputed on each activation from the current screen width; when wwin is true a
			// taller banner, 400 pixels high starting at y 200, replaces the default.
			wintextRect = new Microsoft.Xna.Framework.Rectangle(Commons.ScreenSize.Width / 2 - 240, 430, 480, 154);
			if (wwin) {
				wintext = ContentData.blackwon2;
				wintextRect = new Microsoft.Xna.Framework.Rectangle(Commons.ScreenSize.Width / 2 - 240, 200, 480, 400);
			}
			else
				wintext = ContentData.whitewon;
			// The GUI is rebuilt on each activation, and the single return button is pushed up
			// from the bottom by the 140-pixel margin.
			gm = new PhantomEngine2D.GUI.GuiManager(graphicsDevice, Commons.ScreenSize);
			button_return = new PhantomEngine2D.GUI.ContentButton() {
				NormalDrawable = new PhantomEngine2D.GUI.TextureDrawable(ContentData.pvp_button_return),
				ClickedDrawable = new PhantomEngine2D.GUI.TextureDrawable(ContentData.pvp_button_return_down),
				MarginVert = MarginVert
			};
			button_return.Click += new System.EventHandler(button_return_Click);

			PhantomEngine2D.GUI.StackPanel sp = new PhantomEngine2D.GUI.StackPanel();
			sp.VAlignment = PhantomEngine2D.GUI.GuiAlignment.Far;
			sp.HAlignment = PhantomEngine2D.GUI.GuiAlignment.Stretch;
			sp.AddElement(button_return);

			gm.RootElement = sp;
			return base.OnActivateScreen();
		}
		private void button_return_Click(object sender, System.EventArgs e) {
			PhantomEngine2D.ScreenManager.ScreenManager.ActivateScreenByName("MainScreen");
		}
		public override void Update(Microsoft.Xna.Framework.GameTime gameTime) {
			gm.Update(gameTime);
			// Particles are added on every Update at (240, 170), so the emission rate follows the
			// frame rate.
			ParticleManager["Emitter"].ParticleSystem.AddParticles(emitPosition);
			ParticleManager["Spark"].ParticleSystem.AddParticles(emitPosition);
			ParticleManager.Update(gameTime);
			base.Update(gameTime);
		}
		/// <summary>
		/// The background, the optional tinted game background and the banner share one sprite
		/// batch; particles and then the GUI draw after End, so the button stays above the
		/// particles.
		/// </summary>
		public override void Draw(Microsoft.Xna.Framework.GameTime gameTime) {
			Commons.SpriteBatch.Begin();
			Commons.SpriteBatch.Draw(ContentData.winform_bg, Commons.ScreenSize, Microsoft.Xna.Framework.Color.White);
			if (wwin)
				Commons.SpriteBatch.Draw(ContentData.game_bg, Commons.ScreenSize, Microsoft.Xna.Framework.Color.LightGray);
			Commons.SpriteBatch.Draw(wintext, wintextRect, Microsoft.Xna.Framework.Color.White);
			Commons.SpriteBatch.End();
			if (!wwin)
				ParticleManager.Draw(gameTime, globalTransformationMatrix, Commons.SpriteBatch);
			gm.Draw(gameTime);
			base.Draw(gameTime);
		}
	}
}
