/*
 * Draws the account-link button, handles touches on it, and opens either a login page or a my-page
 * in the browser with encrypted identifiers. A click starts CheckOpenPage. It fetches a usr_obj_id
 * from the server using the stored key, then picks OpenMyPage or OpenLoginPage depending on
 * whether PlayerPrefs now holds an ID. Each page coroutine runs its server requests one after
 * another and reads each result with GetRetOfSrvProc after the yield. An empty result shows an
 * error dialog and stops the flow. Holding the button past 5 seconds clears the stored ID and
 * opens the login page, and the static flgLogin records that a page was opened.
 */
using java.lang;
using java.net;
using kairo.common.cfg;
using kairo.unity.surface;
using kairo.unity.system;
using kairo.unity.ui;
using kairo.unity.util;
using main;
using R.Library;
using surface;
using PlayerPrefs = UnityEngine.PlayerPrefs;
using System.Collections;

using form;

namespace system.form {
	public class LoginForm: MyFormBase {
		
		/**
		 * formID(id)
		 */
		public const int FORMID_LOGIN = 911;
		/**
		 * マイページタイプ
		 */
		public const int TYPE_MYPAGE = 0;
		/**
		 * ログインタイプ
		 */
		public const int TYPE_LOGIN = 1;

		/**
		 * リセットボタン
		 */
		public const int TYPE_RESET = 0;
		
		/**
		 * 退会ボタン
		 */
		public const int TYPE_CANCEL = 1;
		
		// 枠横の余白
		private const int FILL_MARGIN_W = 4;
		
		// 枠縦の余白
		private const int FILL_MARGIN_H = 1;
		
		// ログインボタンのタッチID
		private const int TOUCH_ID_LOGIN = 3;
		
		// 選択のタッチ種類
		private const int TOUCH_TYPE_SELECT = 0x20000;
		
		/*
		 * 通信しながら作った暗号化キー
		 */
		public const string ENC_KEY_0 = "0";
		/// <summary>
		/// Each key is sent as the second parameter next to a value in a request to
		/// getEncKeyOpenSSL.php.
		/// </summary>
		public const string ENC_KEY_1 = "1";
		public const string ENC_KEY_2 = "2";
		public const string ENC_KEY_3 = "3";
		public const string ENC_KEY_4 = "4";
		
		/**
		 * エラー
		 */
		public const string ENC_PID_ERR_01 = "E101";
		/// <summary>
		/// These codes are appended to the server error dialog to show which encryption request
		/// failed: E10x for the PID, E11x for the usr_obj_id and E12x for the friend ID.
		/// </summary>
		public const string ENC_PID_ERR_02 = "E102";
		public const string ENC_USRID_ERR_01 = "E111";
		public const string ENC_USRID_ERR_02 = "E112";
		public const string ENC_FRIID_ERR_01 = "E121";
		public const string ENC_FRIID_ERR_02 = "E122";
		
		/**
		 * 時間チェック
		 */
		private static long touchBegin_ = 0L;
		
		/**
		 * 表示文字列
		 * マイページ/再ログイン、リセット/退会
		 */
		private string[][] selectButtons_ = new string[][] { new string[] {"マイページ", "再ログイン"}, new string[]{"リセット", "退会"} } ;
		
		/// <summary>
		/// The constructor fills these singletons; the coroutines start their server calls on main_
		/// and push error dialogs through formMan_.
		/// </summary>
		internal IApplication app_;
		
		internal main.Main main_;
		
		internal FormManager formMan_;
		
		/// <summary>
		/// Read and written through GetTouchValue and SetTouchValue under TOUCH_TYPE_SELECT.
		/// </summary>
		private int select_ = 0;
		
		/*
		 * PUBLIC
		 */
		public const int WND_TYPE_MYPAGE_RELOGIN = 0;
		public const int WND_TYPE_RESET_CANCEL = 1;
		
		/// <summary>
		/// Stays -1 when the form is built by OnTouchEvent, since those calls pass no type.
		/// </summary>
		private int type_;
		
		// 0:マイページ 1:ログイン
		
		
		public LoginForm(int type=-1): base(FORMID_LOGIN) {
			app_ = IApplication.GetCurrentApp();
			main_ = Main.GetInstance();
			formMan_ = FormManager.GetInstance();
			// touchBegin_ is static, so constructing any instance also discards a pending press
			// time.
			touchBegin_ = 0L;
			
			type_ = type;
		}
		
		public override string ToString() {
			return "LoginForm";
		}
		
		public override bool Init() {
			base.Init();
			return true;
		}
		
		public override bool Finish() {
			base.Finish();
			return true;
		}
		
		public override void Draw(Graphics g) {
		}
		
		public override bool Update() {
			return true;
		}
		
		/**
		 * 外観ボタンを描画する
		 */
		public static void DrawButton (Graphics g, int x, int y) {
			GameView gv = GameView.GetInstance();
			
			// レイアウト位置
			g.PushOrigin(0, 0, false);
			
			// ID
			int id = 1;
			
			// タッチチェック
			bool touchFlag = gv.CheckTouch(TOUCH_ID_LOGIN, id);
	
			// Entries 4 to 7 are halved for the touch area, which matches the 0.5 scale the button
			// is drawn at.
			int[] fillSp = Kairolib.Linked.GetSprite(0, 0);
			
			// 押されてたら
			if (touchFlag) {
				// The pressed look is an additive blend plus a 1.1 scale, pushed before the 0.5
				// scale so both apply; the pops after drawing undo them in reverse order.
				g.PushBlendMode(Graphics.BlendMode.ADD, 255, 255, 255, 128);
				int[] tmp = Matrix.ScaleTemporary(1.1f, 1.1f, 0, 0);
				g.PushMatrix(tmp);
				
			}
			
			int[] tmp2 = Matrix.ScaleTemporary(0.5f, 0.5f, 0, 0);
			g.PushMatrix(tmp2);
			
			// Picks the Linked sprite when a usr_obj_id is stored and Unlinked otherwise, so the
			// button follows login state on every draw.
			if(IsLogined()) {
				Kairolib.Linked.Draw(g, x, y);
			} else {
				Kairolib.Unlinked.Draw(g, x, y);
			}
			
			
			g.PopMatrix();
			
			// 押されてたら
			if (touchFlag) {
				g.PopMatrix();
				g.PopBlendMode();
			}
			
			// Registers the area with value 1, which is the value OnTouchEvent checks for.
			GameView.AddTouch(g, TOUCH_ID_LOGIN,x+fillSp[6]/2,y+fillSp[7]/2,fillSp[4]/2,fillSp[5]/2,id);
			
			// 画面位置を戻す
			g.PopOrigin();
		}
		
		/**
		 * タッチイベント
		 */
		public static bool OnTouchEvent(TouchEvent e) {
			TouchComponent tc = e.component;
			
			// Touches that belong to other components, or that carry another value, are passed
			// over with true.
			if (tc.id != TOUCH_ID_LOGIN || tc.value != 1) {
				return true;
			}
			switch (e.type) {
			case TouchEvent.EVENT_CLICK:
				// A fresh form is used only to run the coroutines and is not pushed to
				// FormManager.
				LoginForm loginForm = new LoginForm();
				Main.GetInstance().StartCoroutine(loginForm.CheckOpenPage());
				break;
			case TouchEvent.EVENT_DOWN:
				// 時間チェック
				touchBegin_ = JSystem.CurrentTimeMillis();
				break;
			case TouchEvent.EVENT_LONG_CLICK:
				// The reset runs only if more than 5000 ms passed since the down event. For
				// example, down at 10000 and long click at 15500 gives 5500 and resets; a long
				// click at 14000 falls through to false.
				if (touchBegin_ > 0 && (JSystem.CurrentTimeMillis() - touchBegin_) > 5000) {
					touchBegin_ = 0L; // タイマーを切る(何度もでないように)
					// アカウントを削除
					PlayerPrefs.SetString("USR_OBJ_ID", string.Empty);
					if (Config.PRINT) {
						Log.Info("アカウント連携をリセットしました");
					}
					LoginForm resetForm = new LoginForm();
					Main.GetInstance().StartCoroutine(resetForm.OpenLoginPage());
					return true;
				}
				break;
			}
			// Clicks, downs and long clicks that are too short end here with false.
			return false;
		}
		
		
		/// <summary>
		/// Shared by all instances and holds the text of the last error dialog.
		/// </summary>
		private static string msg_ = string.Empty;
		
		/**
		 * 通常時(サーバから直接usr_obj_idを引っ張ってくる)
		 */
		public IEnumerator CheckOpenPage() {
			string key = GetKey();
			
			// サーバにアクセスし、usrObjIdを取得する
			yield return main_.StartCoroutine(GetUsrObjIdFromSrv(key));
			
			// The chosen page coroutine is started without waiting for it to finish.
			if(IsLogined()) {
				main_.StartCoroutine(OpenMyPage());
			} else {
				Main.GetInstance().StartCoroutine(OpenLoginPage());
			}
		}
		
		public IEnumerator OpenLoginPage() {
			string key = GetKey();
			
			// PID
			string[] pidPrm = { cfg.MyConfig.PID.ToString(), ENC_KEY_0 };
			
			// GetRetOfSrvProc returns the result of the last server call, so each request must be
			// awaited before its result is read.
			yield return main_.StartCoroutine(app_.DoProcOnSrv(Config.NUMB_SERVER + "getEncKeyOpenSSL.php", pidPrm));
			
			string encPid = IApplication.GetRetOfSrvProc();
			
			// An empty result shows the error dialog with its code and ends the coroutine before
			// the browser opens.
			if (string.Empty == encPid) {
				msg_ = LT( "サーバーエラーが発生しました。" )+StringUtil.Replace("\n(<0>)",ENC_PID_ERR_01);
				formMan_.Push(SubForm.MakeDialog(msg_));
				yield break;
			}
			
			// FRI_ID
			string friId = KairoService.GetInstance().GetFriendId();
			string[] friIdPrm = { friId, ENC_KEY_4 };
			
			yield return main_.StartCoroutine(app_.DoProcOnSrv(Config.NUMB_SERVER + "getEncKeyOpenSSL.php", friIdPrm));
				
			string encFriId = IApplication.GetRetOfSrvProc();
			if (string.Empty == encFriId) {
				msg_ = LT( "サーバーエラーが発生しました。" )+ StringUtil.Replace("\n(<0>)",ENC_FRIID_ERR_01);
				formMan_.Push(SubForm.MakeDialog(msg_));
				yield break;
			}
			
			// フラグをたてておく
			flgLogin = true;
			// The key is appended as it is, while the two encrypted values are URL-encoded.
			Canvas.OpenBrowser(Config.NUMB_SERVER + "html/login.html?keyword1=" + URLEncoder.Encode(encPid) + "&keyword2=" + key
				+ "&keyword3=" + URLEncoder.Encode(encFriId)
			);
		}
		
		/// <summary>
		/// Encrypts the usr_obj_id, the PID and the friend ID in that order; the first empty result
		/// aborts with its own error code.
		/// </summary>
		public IEnumerator OpenMyPage() {
			// key
			string key = GetKey();
			
			// usr_obj_id
			string[] usrObjIdPrm = { GetUsrObjId(), ENC_KEY_3 };
			
			yield return main_.StartCoroutine(app_.DoProcOnSrv(Config.NUMB_SERVER + "getEncKeyOpenSSL.php", usrObjIdPrm));
				
			string encUsrObjId = IApplication.GetRetOfSrvProc();
			
			if (string.Empty == encUsrObjId) {
				msg_ = LT( "サーバーエラーが発生しました。" )+ StringUtil.Replace("\n(<0>)",ENC_USRID_ERR_01);
				formMan_.Push(SubForm.MakeDialog(msg_));
				yield break;
			}
			
			// PID
			string[] pidPrm = { cfg.MyConfig.PID.ToString(), ENC_KEY_0 };
			
			yield return main_.StartCoroutine(app_.DoProcOnSrv(Config.NUMB_SERVER + "getEncKeyOpenSSL.php", pidPrm));
				
			string encPid = IApplication.GetRetOfSrvProc();
			
			if (string.Empty == encPid) {
				msg_ = LT( "サーバーエラーが発生しました。" )+ StringUtil.Replace("\n(<0>)",ENC_PID_ERR_02);
				formMan_.Push(SubForm.MakeDialog(msg_));
				yield break;
			}
			
			// FRI_ID
			string friId = KairoService.GetInstance().GetFriendId();
			string[] friIdPrm = { friId, ENC_KEY_4 };
			
			yield return main_.StartCoroutine(app_.DoProcOnSrv(Config.NUMB_SERVER + "getEncKeyOpenSSL.php", friIdPrm));
				
			string encFriId = IApplication.GetRetOfSrvProc();
				
			if (string.Empty == encFriId) {
				msg_ = LT( "サーバーエラーが発生しました。" )+ StringUtil.Replace("\n(<0>)",ENC_FRIID_ERR_02);
				formMan_.Push(SubForm.MakeDialog(msg_));
				yield break;
			}
			
			// フラグをたてておく
			flgLogin = true;
			// Uses the account server and adds keyword for the usr_obj_id to the same keyword1 to
			// keyword3 as the login page.
			Canvas.OpenBrowser(Config.KAIRO_ACOUNT_SERVER + "mypage.php?keyword=" + URLEncoder.Encode(encUsrObjId) + "&keyword1=" + URLEncoder.Encode(encPid) + "&keyword2=" + key
				+ "&keyword3=" + URLEncoder.Encode(encFriId)
			);
		}
		
		/**
		 * サーバから直接usr_obj_idを引っ張ってくる
		 */
		public IEnumerator GetUsrObjIdFromSrv(string key) {
			string[] prm = { key };
			yield return main_.StartCoroutine(app_.DoProcOnSrv(Config.NUMB_SERVER + "getUsrObjId.php", prm));
			
			string usrObjId = IApplication.GetRetOfSrvProc();
			
			// An empty reply leaves any previously stored ID in place, so an earlier link
			// persists.
			if (string.Empty != usrObjId) {
				PlayerPrefs.SetString("USR_OBJ_ID", usrObjId);
			}
			
			// ログインページからの遷移フラグをはずしておく
			flgLogin = false;
			if (Config.PRINT) {
				Log.Info("★"+usrObjId);
			}
		}
		
		// usrObjId取得
		public static string GetUsrObjId() {
			// UIスレッドで実行(コンストラクタでエラーになるのでコルーチンから実行するとき追加)
			return (string)IApplication.GetCurrentApp().RunOnUiThread(delegate() {
				// The default is empty, so an ID that was never stored reads as not logged in.
				return PlayerPrefs.GetString("USR_OBJ_ID", "");
			}, true);
		}
		
		// ログインしているか
		public static bool IsLogined() {
			return GetUsrObjId() != string.Empty;
		}
		
		// ログインページに飛んだ
		private static bool flgLogin = false;
		/// <summary>
		/// True after either page has been opened and until the next GetUsrObjIdFromSrv.
		/// </summary>
		public static bool isOpenLoginPage() {
			return flgLogin;
		}
		
		public static string GetKey() {
			// Defaults to null when no key was ever stored.
			return PlayerPrefs.GetString("KEY", null);
		}
		
		public static void SetKey() {
			// Format "N" gives 32 hex digits without hyphens; the first 12 are kept.
			PlayerPrefs.SetString("KEY", System.Guid.NewGuid().ToString("N").Substring(0,12));
		}
		
		private static IApplication.UIMethod dg;
		
		/**
		 * タッチ
		 * 
		 * @param 	type	種類
		 * @param 	index	インデックス
		 * @see	kairo.unity.form.FormBase#GetTouchValue(int, int)
		 */
		public override int GetTouchValue (int type, int index) {
			// Keeps only the upper 16 bits. For example, 0x20005 becomes 0x20000 and matches
			// TOUCH_TYPE_SELECT. The base call also receives the masked type.
			switch (type = (int)(type & 0xFFFF0000L)) {
				case TOUCH_TYPE_SELECT:
					return select_;
				default:
					return base.GetTouchValue (type, index);
			}
		}
		
		/**
		 * タッチ
		 * 
		 * @param 	type	種類
		 * @param 	value
		 * @see	kairo.unity.form.FormBase#SetTouchValue(int, int)
		 */
		public override void SetTouchValue (int type, int value) {
			// Same mask as GetTouchValue; the value is stored only for the select type.
			switch (type = (int)(type & 0xFFFF0000L)) {
				case TOUCH_TYPE_SELECT:
					select_ = value;
					break;
				default:
					base.SetTouchValue (type, value);
					break;
			}
		}
	}
}
