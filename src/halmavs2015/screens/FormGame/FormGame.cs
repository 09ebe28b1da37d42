/*
 * Game screen that hosts a checkers board control under four overlay buttons and feeds every board
 * move into a shared undo/redo history. On activation it either builds a fresh board or, when
 * coming back from settings, reapplies skin and difficulty to the existing board and restores the
 * snapshot taken when settings was opened. Each frame updates the GUI and then the board, and
 * draws background and board in one sprite batch before the GUI. The board field is static, so the
 * static undo, redo and win handlers all act on the board the property last set.
 */
using CLF_win_4test;
using System;

using checkers.Checkers_Control;
using PhantomEngine2D.GUI;

namespace halmavs2015.screens.FormGame {
	class FormGame : PhantomEngine2D.ScreenManager.Screen {
		const int MarginVert = 20;
		const int MarginHoriz = 20;

		/// <summary>
		/// Raised on each board move; pushing a snapshot after the move means undo steps back to
		/// the state before it.
		/// </summary>
		void _cc_OnMove() {
			UIControls.SavedMovesList.AddUndo(_cc.Save());
		}

		public static void brd_OnWin() {
			PhantomEngine2D.ScreenManager.ScreenManager.ActivateScreenByName("FormWin");
		}

		/// <summary>
		/// Does nothing when the history has no undo entry; otherwise the board's state is replaced
		/// by the snapshot returned.
		/// </summary>
		public static void UndoGame() {
			if (!UIControls.SavedMovesList.CanUndo)
				return;

			_cc.Load(UIControls.SavedMovesList.GetUndo());
		}

		public static void RedoGame() {
			if (!UIControls.SavedMovesList.CanRedo)
				return;

			_cc.Load(UIControls.SavedMovesList.GetRedo());
		}

		public static void brd_OnMove() {
		}

		PhantomEngine2D.GUI.GuiManager gm;
		System.IO.MemoryStream curgamesave;
		Microsoft.Xna.Framework.Graphics.GraphicsDevice graphicsDevice;
		/// <summary>
		/// Static so the static UndoGame and RedoGame reach the same board that the instance
		/// property assigns.
		/// </summary>
		static checkers.Checkers_Control.Checkers_Control _cc;
		public checkers.Checkers_Control.Checkers_Control Checkers_Control {
			get {
				return _cc;
			}
			// Setting a board caps the history at 9 entries, pushes the starting snapshot twice
			// and then subscribes to its moves, so the first recorded move follows those two
			// entries.
			set {
				_cc = value;
				CLF_win_4test.UIControls.SavedMovesList.MaxHistory = 9;
				CLF_win_4test.UIControls.SavedMovesList.AddUndo(_cc.Save());
				CLF_win_4test.UIControls.SavedMovesList.AddUndo(_cc.Save());
				_cc.OnMove += new Checkers_Control.SampleEventHandler(_cc_OnMove);
			}
		}

		PhantomEngine2D.GUI.ContentButton button_menu;
		PhantomEngine2D.GUI.ContentButton button_settings;
		PhantomEngine2D.GUI.ContentButton button_undo;
		PhantomEngine2D.GUI.ContentButton button_redo;
		bool hidebanner = false;


		public FormGame(Microsoft.Xna.Framework.Graphics.GraphicsDevice graphicsDevice)
			: base("FormGame") {
			this.graphicsDevice = graphicsDevice;
			Commons.Game.Exiting += new System.EventHandler<System.EventArgs>(Game_Exiting);
		}

		void Game_Exiting(object sender, System.EventArgs e) {
			SaveCurrentGame();
		}

		public override void OnDeactivateScreen() {
			base.OnDeactivateScreen();
			SaveCurrentGame();
		}

		static void SaveCurrentGame() {
		}

		/// <summary>
		/// Clamps the stored difficulty to the current maximum before it becomes the board's level.
		/// </summary>
		public override bool OnActivateScreen() {
			if (ContentData.difficulty > ContentData.maxdifficulty)
				ContentData.difficulty = ContentData.maxdifficulty;

			// Any previous screen other than settings starts a new game on a 480x480 board placed
			// 130 pixels from the top. From settings with a snapshot, the existing board is
			// reskinned and restored; from settings without one, the board is left as it was.
			if (PhantomEngine2D.ScreenManager.ScreenManager.GetPreviousScreenName() != "FormSettings") {
				Checkers_Control = new Checkers_Control(new Microsoft.Xna.Framework.Rectangle(0, 130, 480, 480),
															 ContentData.boardframe, ContentData.checker_black, ContentData.king_black, ContentData.checker_white, ContentData.king_white);
				_cc.Level = ContentData.difficulty;
			} else if (curgamesave != null) {
				_cc.SetSkin(ContentData.boardframe, ContentData.checker_black, ContentData.king_black, ContentData.checker_white, ContentData.king_white);
				_cc.Level = ContentData.difficulty;
				_cc.Load(curgamesave);
			}
			// The GUI manager and all four buttons are rebuilt on every activation, so buttons
			// from an earlier activation and their handlers are dropped.
			gm = new PhantomEngine2D.GUI.GuiManager(graphicsDevice, Commons.ScreenSize);

			button_menu = new PhantomEngine2D.GUI.ContentButton() {
				NormalDrawable = new PhantomEngine2D.GUI.TextureDrawable(ContentData.game_button_menu),
				ClickedDrawable = new PhantomEngine2D.GUI.TextureDrawable(ContentData.game_button_menu_down),
				MarginVert = MarginVert,
				MarginHoriz = MarginHoriz,
				VAlignment = PhantomEngine2D.GUI.GuiAlignment.Near,
				HAlignment = PhantomEngine2D.GUI.GuiAlignment.Near
			};
			button_menu.Click += new System.EventHandler(button_menu_Click);

			button_settings = new PhantomEngine2D.GUI.ContentButton() {
				NormalDrawable = new PhantomEngine2D.GUI.TextureDrawable(ContentData.game_button_setting),
				ClickedDrawable = new PhantomEngine2D.GUI.TextureDrawable(ContentData.game_button_setting_down),
				MarginVert = MarginVert,
				MarginHoriz = MarginHoriz,
				VAlignment = PhantomEngine2D.GUI.GuiAlignment.Near,
				HAlignment = PhantomEngine2D.GUI.GuiAlignment.Far
			};
			button_settings.Click += new System.EventHandler(button_settings_Click);

			// Undo and redo are bottom-aligned with a 120-pixel vertical margin in the left and
			// right corners, while menu and settings sit in the top corners with 20-pixel margins.
			button_undo = new PhantomEngine2D.GUI.ContentButton() {
				NormalDrawable = new PhantomEngine2D.GUI.TextureDrawable(ContentData.game_button_undo),
				ClickedDrawable = new PhantomEngine2D.GUI.TextureDrawable(ContentData.game_button_undo_down),
				MarginVert = 120, MarginHoriz = MarginHoriz,
				VAlignment = PhantomEngine2D.GUI.GuiAlignment.Far,
				HAlignment = PhantomEngine2D.GUI.GuiAlignment.Near
			};
			button_undo.Click += new System.EventHandler(button_undo_Click);
			button_redo = new PhantomEngine2D.GUI.ContentButton() {
				NormalDrawable = new PhantomEngine2D.GUI.TextureDrawable(ContentData.game_button_redo),
				ClickedDrawable = new PhantomEngine2D.GUI.TextureDrawable(ContentData.game_button_redo_down),
				MarginVert = 120, MarginHoriz = MarginHoriz,
				VAlignment = PhantomEngine2D.GUI.GuiAlignment.Far,
				HAlignment = PhantomEngine2D.GUI.GuiAlignment.Far
			};
			button_redo.Click += new System.EventHandler(button_redo_Click);

			PhantomEngine2D.GUI.GuiContainer sp = new PhantomEngine2D.GUI.GuiContainer();
			sp.VAlignment = PhantomEngine2D.GUI.GuiAlignment.Stretch;
			sp.HAlignment = PhantomEngine2D.GUI.GuiAlignment.Stretch;
			sp.AddElement(button_menu);
			sp.AddElement(button_settings);
			sp.AddElement(button_redo);
			sp.AddElement(button_undo);
			gm.RootElement = sp;
			return base.OnActivateScreen();
		}

		void button_undo_Click(object sender, System.EventArgs e) {
			UndoGame();
		}
		void button_redo_Click(object sender, System.EventArgs e) {
			RedoGame();
		}

		private void button_settings_Click(object sender, System.EventArgs e) {
			// Snapshots the board before leaving, so that OnActivateScreen can restore it when
			// settings returns here.
			curgamesave = _cc.Save();
			PhantomEngine2D.ScreenManager.ScreenManager.ActivateScreenByName("FormSettings");
		}

		private void button_menu_Click(object sender, System.EventArgs e) {
			PhantomEngine2D.ScreenManager.ScreenManager.ActivateScreenByName("MainScreen");
		}

		/// <summary>
		/// The GUI updates before the board, so a button click is handled before the board's own
		/// update in the same frame.
		/// </summary>
		public override void Update(Microsoft.Xna.Framework.GameTime gameTime) {
			gm.Update(gameTime);
			_cc.Update(gameTime);
			base.Update(gameTime);
		}
		/// <summary>
		/// The board draws inside the background's sprite batch, and the GUI draws after End, so
		/// the buttons land on top of the board.
		/// </summary>
		public override void Draw(Microsoft.Xna.Framework.GameTime gameTime) {
			Commons.SpriteBatch.Begin();
			Commons.SpriteBatch.Draw(ContentData.game_bg, Commons.ScreenSize, Microsoft.Xna.Framework.Color.White);
			_cc.Draw(gameTime, Commons.SpriteBatch);
			Commons.SpriteBatch.End();
			gm.Draw(gameTime);
			base.Draw(gameTime);
		}
	}
}
