/*
 * Loads news banners: records separated by "|", each split on '#' into image name, in-app intro,
 * pre-banner intro and URL. Server data is preferred and the saved device copy is used when the
 * fetch fails. Each image is taken from device storage if present or from the server otherwise,
 * then turned into an Image. Only when every image loads does it save fresh server data to the
 * device and set active_. GetNewsData, on the GetInstance singleton, must run before the getters
 * return data.
 */
using java.lang;
using kairo.unity.io;
using kairo.unity.system;
using kairo.unity.ui;
using kairo.unity.util;
using form;

namespace system.form {
	public class NewsForm : MyFormBase {
		
		public const int FORMID_NEWS = 913;
		
		private static NewsForm news_ = null;
		
		// regist.phpのsaveFile関数に合わせる(stringだとphpになかった)
		private const string PRE_DIR = "news/";
		
		/// <summary>
		/// Holds the raw server response bytes, so the device fallback parses the same format.
		/// </summary>
		private const string FILE_NAME = "news.bin";
		
		/// <summary>
		/// Chosen once from MyConfig.DEBUG at class initialisation; both the news list and image
		/// requests build on it.
		/// </summary>
		private static string domain_ = cfg.MyConfig.DEBUG ? "https://dev-app.example/" : "https://app.example/";

		private static string imgPath_ = domain_ + @"com/gm900/news/res/";
		// WEBから取得したバナーの画像データ
		private byte[] byteDataList_;
		
		// バナーの画像ファイル名
		private string[] imgNameList_;
		
		// バナーの画像データ
		private byte[][] byteImgList_;
		
		// バナーの画像サムネイル
		private Image[] bnrImgList_;
		
		// バナーの紹介文
		private string[] introList_;
		
		// バナーに飛ぶ前の紹介文
		private string[] bnrIntroList_;
		
		// URL
		private string[] urlList_;
		
		// バナーを表示する
		public bool active_ = false;

		// テキストの区切り文字
		private const char DELIMITER = '#';
		
        // 0:画像ファイル名, 1:アプリ内紹介文, 2:バナー遷移前の紹介文, 3:URL 
		private const int IMG_NAME = 0;
		private const int INTRO = 1;
		private const int BNR_INTRO = 2;
		private const int URL = 3;

        /// <summary>
        /// Private, so instances come only from GetInstance.
        /// </summary>
        private NewsForm()
            : base(FORMID_NEWS)
        {
        }
		
		public override string ToString() {
			return "NewsForm";
		}
		
		/**
		 * インスタンスを取得する
		 */
		public static NewsForm GetInstance () {
			// The first call creates and initialises the instance; later calls return the same
			// one.
			if (null == news_) {
				news_ = new NewsForm();
				news_.Init();
			}
			return news_;
		}
		
		/**
		 * 初期化する
		 * 
		 * @see	main.GameStateBase#Init()
		 */
		public override bool Init()
        {
            base.Init();
			return true;
		}
		
		/**
		 * 終了する
		 * 
		 * @see	main.GameStateBase#Finish()
		 */
		public override bool Finish()
        {
            base.Finish();
			return true;
		}
		
		/*
		 * サーバから配信中のnews情報を取得する
		 */
		private string[] GetNewsDataListFrmSrv () {		
			try {
                byteDataList_ = KairoBase.Connect(domain_ + "com/cgi/getNews.php?lang=" + GetLangCodeByNews(), null);
				// An empty reply counts as failure and returns null, so the caller falls back to
				// the device copy.
				if (byteDataList_.Length == 0){
					return null;
				}
				string tmpStr = JString.New(byteDataList_);
				return StringUtil.Split(tmpStr, "|");
			} catch (System.Exception) {
				// Any exception also returns null and leads to the same fallback.
				Log.Info("サーバ取得に失敗したため、端末からお知らせ情報を復帰します。");
				return null;
			}
		}
		
		/*
		 * news画像
		 */
		private byte[] GetImgDataFrmSrv (string imgName) {     
			
			try {
                byte[] tmpData = Http.Connect(imgPath_ + @"getImgData.php?img=" + imgName, null, false);
				// An empty reply or an exception returns null, which stops the image loop in
				// GetNewsData.
				if (tmpData.Length == 0) {
				    return null;	
				}
				return tmpData;		
			} catch (System.Exception) {
				Log.Info("バナー画像の取得に失敗しました。");
				return null;
			}
			
		}
		
		private string[] GetDataFromList (string[] dataList, int type) {
			
			int dataLen = dataList.Length;
			
			string[] list = new string[dataLen];
			
			for (int i=0; i < dataLen; i++) {
			        // Each record needs at least type+1 fields. For example, "a.png#hi#go#u" with
			        // type 3 gives "u".
			        string[] valueList = dataList[i].Split('#');
				list[i] = valueList[type];
			}
			
			return list;
			
		}
		
		/*
		 * 端末のNewsに情報をセットする
		 */
		private void SetNewsDataToDevice () {
			// Relies on byteImgList_ being fully filled, which GetNewsData ensures before calling.
			int len = imgNameList_.Length;
			
			for (int i = 0; i < len; i++) {
				PutPreferences(imgNameList_[i],byteImgList_[i]);
			}
			
			// Saves the list after the images, under the news/ prefix.
			PutPreferences(FILE_NAME,byteDataList_);	
			
		}
		
		/*
		 * 端末から配信中のnews情報を取得する
		 */
		private bool GetNewsDataFrmDevice () {
			byte[] byteData = GetPreferences(FILE_NAME);
			
			// A null read means no saved copy exists.
			if (byteData == null) {
				return false;
			}
			
	        
	        string tmpStr = JString.New(byteData);
							     
            string[] dataList = StringUtil.Split(tmpStr, "|");
	        
	        imgNameList_ = GetDataFromList(dataList, IMG_NAME);
	        introList_   = GetDataFromList(dataList, INTRO);
	        bnrIntroList_ = GetDataFromList(dataList, BNR_INTRO);
	        urlList_     = GetDataFromList(dataList, URL);
	        
	        return true;
			
		}
		
		/*
		 * サーバからnews配信情報を取得する
		 */
		private bool GetNewsDataFrmSrv () {
			string[] dataList = GetNewsDataListFrmSrv();
			
			if (dataList == null) {
				return false;
			}
	        
	        imgNameList_ = GetDataFromList(dataList, IMG_NAME);
	        introList_   = GetDataFromList(dataList, INTRO);
	        bnrIntroList_ = GetDataFromList(dataList, BNR_INTRO);
	        urlList_     = GetDataFromList(dataList, URL);
	        
	        return true;
		}
		
		// 画像を保存
		private void PutPreferences (string key, byte[] data) {
			
            IApplication app = IApplication.GetCurrentApp();
			
			// For example, "news.bin" is stored as "news/news.bin".
			key = PRE_DIR + key;
			
			// A null value is written as an empty array.
			if (data == null) {
				data = new byte[] { };
			}
						
			Storage.Write(Storage.INTERNAL_LOCAL, true, key, data);
		}
		
		// 画像を読み込む
		private byte[] GetPreferences (string key) {
			
            IApplication app = IApplication.GetCurrentApp();
			key = PRE_DIR + key;
			return Storage.Read(Storage.INTERNAL_LOCAL, true, key);
		}
		
		// 存在チェック
		private bool ExistPreferences (string key) {
			
            IApplication app = IApplication.GetCurrentApp();
            key = PRE_DIR + key;
			Storage s = Storage.Open(Storage.INTERNAL_LOCAL, true, null);
			try {
				return s.Exists(key);
			} finally {
				// Closed in finally even if Exists throws.
				s.Close();
			}
		}
		
		private string GetLangCodeByNews () {
			string tmp = Language.GetLanguageCode();
			// For example, "en-US" becomes "enUS" for the lang query.
			return tmp.Replace("-", string.Empty);
		}
		
		/*
		 * サーバから配信中のnews情報を取得する
		 */
		public void GetNewsData () {
			
			// The server is tried first; flg later decides whether to save the result to the
			// device.
			bool flg = GetNewsDataFrmSrv();
			
			if (!flg) {
				bool flg2 = GetNewsDataFrmDevice();
				if (!flg2) {
				Log.Info("表示できるお知らせ情報がありません。");
					return ;
				}
			}
			
			// 画像のサムネイルの表示順
			int imgLen = imgNameList_.Length;
			bnrImgList_ = new Image[imgLen];
						
			// 画像のデータ配列
			byteImgList_ = new byte[imgLen][];

			// 画像が取得できなかったら
			bool isNotAll = false;
			
			// 画像のサムネイルを作る
			for (int i = 0; i < imgLen; i ++) {
				
				// A cached image on the device is used, and the server is asked only when none is
				// stored.
				if (ExistPreferences(imgNameList_[i])) {
					
					// DEVICEにファイルがあるとき
					byteImgList_[i] = GetPreferences(imgNameList_[i]);

				} else {
					// SRVのファイルを取る
					byteImgList_[i] = GetImgDataFrmSrv(imgNameList_[i]);

				}
				
				// One missing image stops the loop; active_ stays false and nothing is saved,
				// though earlier thumbnails stay in bnrImgList_.
				if (byteImgList_[i] == null) {
					isNotAll = true;
								
					break;
				}
				
#pragma warning disable 618
#pragma warning disable 618
                bnrImgList_[i] = Image.Load(byteImgList_[i], (Image.Format)(-1), (Image.Filter)(-1));
#pragma warning restore 618
#pragma warning restore 618
				
			}
			
			if (!isNotAll) {
				
				// ファイルの保存処理
				if (flg) {
					SetNewsDataToDevice();	
				}
				
				// バナー表示フラグをONにする
				active_ = true;
				
			}
			
		}
		
		/* news 画像リストを取得する */
		public Image[] GetBnrImgList () {
			// Null until GetNewsData reaches the image step, and possibly only partly filled if an
			// image failed.
			return bnrImgList_;
		}
		
		/* news 紹介文リストを取得する */
		public string[] GetIntroList () {
			return introList_;
		}
		
		/* news 紹介文リストを取得する（バナーが押される前の、ダイアログに表示するお知らせの文章） */
		public string[] GetBnrIntroList () {
			return bnrIntroList_;
		}
		
		/* news urlリストを取得する */
		public string[] GetUrlList () {
			return urlList_;
		}
		
		/* バナーを表示するか */
		public bool isNewsActive () {
			return active_;
		}
		
	}
	
}
