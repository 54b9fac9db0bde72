namespace MLCEditor.Properties
{
    /// <summary>
    /// The editor's images (menu and toolbar icons, the About picture). Every one of them is the
    /// same blank placeholder image.
    /// </summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new global::System.Resources.ResourceManager("MLCEditor.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        internal static global::System.Drawing.Bitmap 開啟新檔
        {
            get
            {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("開啟新檔", resourceCulture)));
            }
        }

        internal static global::System.Drawing.Bitmap 開啟舊檔
        {
            get
            {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("開啟舊檔", resourceCulture)));
            }
        }

        internal static global::System.Drawing.Bitmap 儲存
        {
            get
            {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("儲存", resourceCulture)));
            }
        }

        internal static global::System.Drawing.Bitmap 另除新檔
        {
            get
            {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("另除新檔", resourceCulture)));
            }
        }

        internal static global::System.Drawing.Bitmap 關閉專案
        {
            get
            {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("關閉專案", resourceCulture)));
            }
        }

        internal static global::System.Drawing.Bitmap 列印
        {
            get
            {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("列印", resourceCulture)));
            }
        }

        internal static global::System.Drawing.Bitmap 設定列表機
        {
            get
            {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("設定列表機", resourceCulture)));
            }
        }

        internal static global::System.Drawing.Bitmap 復原
        {
            get
            {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("復原", resourceCulture)));
            }
        }

        internal static global::System.Drawing.Bitmap 重做
        {
            get
            {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("重做", resourceCulture)));
            }
        }

        internal static global::System.Drawing.Bitmap 剪下
        {
            get
            {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("剪下", resourceCulture)));
            }
        }

        internal static global::System.Drawing.Bitmap 複製
        {
            get
            {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("複製", resourceCulture)));
            }
        }

        internal static global::System.Drawing.Bitmap 貼上
        {
            get
            {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("貼上", resourceCulture)));
            }
        }

        internal static global::System.Drawing.Bitmap 刪除
        {
            get
            {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("刪除", resourceCulture)));
            }
        }

        internal static global::System.Drawing.Bitmap 插入一列
        {
            get
            {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("插入一列", resourceCulture)));
            }
        }

        internal static global::System.Drawing.Bitmap 刪除一列
        {
            get
            {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("刪除一列", resourceCulture)));
            }
        }

        internal static global::System.Drawing.Bitmap 刪除垂直線
        {
            get
            {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("刪除垂直線", resourceCulture)));
            }
        }

        internal static global::System.Drawing.Bitmap 程式標題
        {
            get
            {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("程式標題", resourceCulture)));
            }
        }

        internal static global::System.Drawing.Bitmap 列註解
        {
            get
            {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("列註解", resourceCulture)));
            }
        }

        internal static global::System.Drawing.Bitmap 裝置註解
        {
            get
            {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("裝置註解", resourceCulture)));
            }
        }

        internal static global::System.Drawing.Bitmap 放大
        {
            get
            {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("放大", resourceCulture)));
            }
        }

        internal static global::System.Drawing.Bitmap 縮小
        {
            get
            {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("縮小", resourceCulture)));
            }
        }

        internal static global::System.Drawing.Bitmap 指令模式
        {
            get
            {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("指令模式", resourceCulture)));
            }
        }

        internal static global::System.Drawing.Bitmap 階梯圖模式
        {
            get
            {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("階梯圖模式", resourceCulture)));
            }
        }

        internal static global::System.Drawing.Bitmap 裝置監控視窗
        {
            get
            {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("裝置監控視窗", resourceCulture)));
            }
        }

        internal static global::System.Drawing.Bitmap 註解顯示
        {
            get
            {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("註解顯示", resourceCulture)));
            }
        }

        internal static global::System.Drawing.Bitmap 符號顯示模式1
        {
            get
            {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("符號顯示模式1", resourceCulture)));
            }
        }

        internal static global::System.Drawing.Bitmap 匯出
        {
            get
            {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("匯出", resourceCulture)));
            }
        }

        internal static global::System.Drawing.Bitmap 匯入
        {
            get
            {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("匯入", resourceCulture)));
            }
        }

        internal static global::System.Drawing.Bitmap 跳躍
        {
            get
            {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("跳躍", resourceCulture)));
            }
        }

        internal static global::System.Drawing.Bitmap 尋找
        {
            get
            {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("尋找", resourceCulture)));
            }
        }

        internal static global::System.Drawing.Bitmap 階梯圖to指令
        {
            get
            {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("階梯圖to指令", resourceCulture)));
            }
        }

        internal static global::System.Drawing.Bitmap 指令to階梯圖
        {
            get
            {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("指令to階梯圖", resourceCulture)));
            }
        }

        internal static global::System.Drawing.Bitmap 區段註解
        {
            get
            {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("區段註解", resourceCulture)));
            }
        }

        internal static global::System.Drawing.Bitmap 通訊程式
        {
            get
            {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("通訊程式", resourceCulture)));
            }
        }

        internal static global::System.Drawing.Bitmap 執行
        {
            get
            {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("執行", resourceCulture)));
            }
        }

        internal static global::System.Drawing.Bitmap 停止
        {
            get
            {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("停止", resourceCulture)));
            }
        }

        internal static global::System.Drawing.Bitmap 階梯圖監控
        {
            get
            {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("階梯圖監控", resourceCulture)));
            }
        }

        internal static global::System.Drawing.Bitmap 裝置監控
        {
            get
            {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("裝置監控", resourceCulture)));
            }
        }

        internal static global::System.Drawing.Bitmap 通訊設定
        {
            get
            {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("通訊設定", resourceCulture)));
            }
        }

        internal static global::System.Drawing.Bitmap 視窗重疊
        {
            get
            {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("視窗重疊", resourceCulture)));
            }
        }

        internal static global::System.Drawing.Bitmap 視窗水平並排
        {
            get
            {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("視窗水平並排", resourceCulture)));
            }
        }

        internal static global::System.Drawing.Bitmap 視窗垂直並排
        {
            get
            {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("視窗垂直並排", resourceCulture)));
            }
        }

        internal static global::System.Drawing.Bitmap X輸入繼電器強制設定
        {
            get
            {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("X輸入繼電器強制設定", resourceCulture)));
            }
        }

        internal static global::System.Drawing.Bitmap 連線模式
        {
            get
            {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("連線模式", resourceCulture)));
            }
        }

        internal static global::System.Drawing.Bitmap 程式上傳1
        {
            get
            {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("程式上傳1", resourceCulture)));
            }
        }

        internal static global::System.Drawing.Bitmap 程式下載1
        {
            get
            {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("程式下載1", resourceCulture)));
            }
        }

        internal static global::System.Drawing.Bitmap close
        {
            get
            {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("close", resourceCulture)));
            }
        }

        internal static global::System.Drawing.Bitmap _120116MLC_Editor
        {
            get
            {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("_120116MLC_Editor", resourceCulture)));
            }
        }
    }
}
