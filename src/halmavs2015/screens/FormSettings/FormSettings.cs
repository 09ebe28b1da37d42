/*
 * Settings screen offering three board skins and a return button in a vertically centred stack.
 * Choosing a skin applies it, writes its index to a skin save file and flags the GUI for a rebuild
 * at the next Draw, so the buttons are recreated from the content textures as they then stand.
 * Returning writes the current difficulty to its own save file and goes back to the game screen if
 * settings was opened from there, otherwise to the main screen.
 */
using checkers;
using PhantomEngine2D.GUI;

using System;
using System.IO;

namespace halmavs2015.screens.FormSettings {
	class FormSettings : PhantomEngine2D.ScreenManager.Screen {
		const int MarginVert = 20;
		PhantomEngine2D.GUI.GuiManager gm;
		Microsoft.Xna.Framework.Graphics.GraphicsDevice graphicsDevice;
		/// <summary>
		/// Set by each skin click and cleared in Draw right after createGui runs, so a burst of
		/// clicks in one frame causes a single rebuild.
		/// </summary>
		bool recreategui;

		PhantomEngine2D.GUI.ContentButton button_return;
		PhantomEngine2D.GUI.ContentButton button_blackWhite;
		PhantomEngine2D.GUI.ContentButton button_Stone;
		PhantomEngine2D.GUI.ContentButton button_Wood;
		PhantomEngine2D.GUI.ContentButton button_Up;
		PhantomEngine2D.GUI.ContentButton button_Down;
		PhantomEngine2D.GUI.TextBlock Text_Block;
		public FormSettings(Microsoft.Xna.Framework.Graphics.GraphicsDevice graphicsDevice)
			: base("FormSettings") {
			this.graphicsDevice = graphicsDevice;
		}
		public override bool OnActivateScreen() {
			createGui();
			return base.OnActivateScreen();
		}

		/// <summary>
		/// Replaces the whole GUI manager on each call, so earlier buttons and their handlers go
		/// with it; the elements are stacked in the order added, three skins and then return.
		/// </summary>
		private void createGui() {
			gm = new PhantomEngine2D.GUI.GuiManager(graphicsDevice, Commons.ScreenSize);

			button_return = new PhantomEngine2D.GUI.ContentButton() {
				NormalDrawable = new PhantomEngine2D.GUI.TextureDrawable(ContentData.pvp_button_return),
				ClickedDrawable = new PhantomEngine2D.GUI.TextureDrawable(ContentData.pvp_button_return_down),
				MarginVert = MarginVert
			};
			button_return.Click += new System.EventHandler(button_return_Click);

			button_blackWhite = new PhantomEngine2D.GUI.ContentButton() {
				NormalDrawable = new PhantomEngine2D.GUI.TextureDrawable(ContentData.stng_button_BlackWhite),
				ClickedDrawable = new PhantomEngine2D.GUI.TextureDrawable(ContentData.stng_button_BlackWhite_down),
				MarginVert = MarginVert
			};
			button_blackWhite.Click += new System.EventHandler(button_blackWhite_Click);

			button_Stone = new PhantomEngine2D.GUI.ContentButton() {
				NormalDrawable = new PhantomEngine2D.GUI.TextureDrawable(ContentData.stng_button_Stone),
				ClickedDrawable = new PhantomEngine2D.GUI.TextureDrawable(ContentData.stng_button_Stone_down),
				MarginVert = MarginVert
			};
			button_Stone.Click += new System.EventHandler(button_Stone_Click);

			button_Wood = new PhantomEngine2D.GUI.ContentButton() {
				NormalDrawable = new PhantomEngine2D.GUI.TextureDrawable(ContentData.stng_button_Wood),
				ClickedDrawable = new PhantomEngine2D.GUI.TextureDrawable(ContentData.stng_button_Wood_down),
				MarginVert = MarginVert
			};
			button_Wood.Click += new System.EventHandler(button_Wood_Click);

			PhantomEngine2D.GUI.StackPanel sp = new PhantomEngine2D.GUI.StackPanel();
			sp.VAlignment = PhantomEngine2D.GUI.GuiAlignment.Center;
			sp.HAlignment = PhantomEngine2D.GUI.GuiAlignment.Stretch;
			sp.AddElement(button_blackWhite);
			sp.AddElement(button_Stone);
			sp.AddElement(button_Wood);
			sp.AddElement(button_return);
			gm.RootElement = sp;
		}

		void Button_Up_Click(object sender, System.EventArgs e) {
			ContentData.difficulty++;
			if (ContentData.difficulty > 5)
				ContentData.difficulty = 5;
			Text_Block.Text = ContentData.difficulty.ToString();
		}
		void Button_Down_Click(object sender, System.EventArgs e) {
			ContentData.difficulty--;
			if (ContentData.difficulty < 1)
				ContentData.difficulty = 1;
			Text_Block.Text = ContentData.difficulty.ToString();
		}

		/// <summary>
		/// Replaces the skin file with one holding the skin index as a four-byte integer from
		/// BinaryWriter: 0 black and white, 1 stone, 2 wood. Flush moves the bytes into the memory
		/// stream before it is handed to the save call.
		/// </summary>
		void saveskin(int skin) {
			var skinfile = "skin.sav";
			if (FileSystemUtils.IsFileExist(skinfile))
            {
				FileSystemUtils.DeleteFile(skinfile);
			}
			MemoryStream savdata = new MemoryStream();
			BinaryWriter bw = new BinaryWriter(savdata);
			bw.Write(skin);
			bw.Flush();
			FileSystemUtils.Save(savdata, skinfile);
		}
		/// <summary>
		/// Applies the skin first, then saves its index and asks for a GUI rebuild; the stone and
		/// wood handlers below follow the same order.
		/// </summary>
		private void button_blackWhite_Click(object sender, System.EventArgs e) {
			BWSkinData.LoadAndSet();
			saveskin(0);
			recreategui = true;
		}

		private void button_Stone_Click(object sender, System.EventArgs e) {
			StoneSkinData.LoadAndSet();
			saveskin(1);
			recreategui = true;
		}

		private void button_Wood_Click(object sender, System.EventArgs e) {
			WoodSkinData.LoadAndSet();
			saveskin(2);
			recreategui = true;
		}

		/// <summary>
		/// The difficulty file is deleted and rewritten on every return, whether or not the value
		/// changed.
		/// </summary>
		private void button_return_Click(object sender, System.EventArgs e) {
			var diffile = "diff.sav";
			if (FileSystemUtils.IsFileExist(diffile))
            {
				FileSystemUtils.DeleteFile(diffile);
			}
			MemoryStream savdata = new MemoryStream();
			BinaryWriter bw = new BinaryWriter(savdata);
			bw.Write(ContentData.difficulty);

			bw.Flush();
			FileSystemUtils.Save(savdata, diffile);

			// Only the return to the game goes through the previous screen, so the game sees
			// settings as its previous screen and restores its snapshot instead of starting over.
			if (PhantomEngine2D.ScreenManager.ScreenManager.GetPreviousScreenName() == "FormGame") {
				PhantomEngine2D.ScreenManager.ScreenManager.ActivatePreviousScreen();
			}
			else
				PhantomEngine2D.ScreenManager.ScreenManager.ActivateScreenByName("MainScreen");
		}
		
		public override void Update(Microsoft.Xna.Framework.GameTime gameTime) {
			gm.Update(gameTime);
			base.Update(gameTime);
		}
		/// <summary>
		/// The deferred rebuild runs before anything is drawn, so this frame already shows the new
		/// GUI.
		/// </summary>
		public override void Draw(Microsoft.Xna.Framework.GameTime gameTime) {
			if (recreategui) {
				createGui();
				recreategui = false;
			}
			Commons.SpriteBatch.Begin();
			Commons.SpriteBatch.Draw(ContentData.stng_bg, Commons.ScreenSize, Microsoft.Xna.Framework.Color.White);
			Commons.SpriteBatch.End();
			gm.Draw(gameTime);
			base.Draw(gameTime);
		}

	}
}
