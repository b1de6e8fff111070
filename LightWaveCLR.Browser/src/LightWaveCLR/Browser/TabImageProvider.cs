/*
 * Renders the LightWave held by an UndoStack into one cached bitmap per tab and handles
 * rubber-band selection on those images. TabDraw builds a bitmap through SetBitmap only when a
 * tab's PictureBox has no image. Any change to scale, aspect, normalization or the LightWave calls
 * DisposeAllImage, which clears every image and both 1D arrays so the next TabDraw rebuilds them.
 * Values become gray levels, or a line graph 256 pixels high when Ny is 1. Selection runs
 * StartSelecting, ContinueSelecting and EndSelecting against the rectangle from GetImageRect, and
 * stores the result in LightWave.Window with a bottom-left origin.
 */
namespace LightWaveCLR.Browser
{
	using System;
	using System.Drawing;
	using System.Drawing.Drawing2D;
	using System.Windows.Forms;

	// 全タブで共有するデータのクラス
	
	/// <summary>
	/// TabImageProvider の概要の説明です。
	/// </summary>
	public class TabImageProvider
	{
		// 全体で共有するデータ
		//
		private UndoStack		uStack;
		/// <summary>
		/// Entry i is the gray Color(i, i, i), so a computed level col indexes it directly.
		/// </summary>
		private	Color[]			table;						// 256階調のカラーテーブル
		private double			mag;						// LightWaveオブジェクトのサイズ倍率
		private double			ratio;						// 座標上の縦横比
		
		// タブに張り付いているデータ
		//
		private PictureBox[]	tabPictures;
		private TabPage[]		tabPages;
		/// <summary>
		/// PosX and PosY are element indices in the LightWave, not screen pixels; GetDataY reads
		/// column PosX and GetDataX reads row posY.
		/// </summary>
		private int		 		posX;						// x方向の断面位置
		private int		 		posY;						// y方向の断面位置
		/// <summary>
		/// The arrays are allocated in TabDraw and nulled by DisposeAllImage, so GetDataX and
		/// GetDataY need a TabDraw call since the last disposal.
		/// </summary>
		private float[]			oneDimX;					// X方向の断面位置における配列
		private float[]			oneDimY;					// Y方向の断面位置における配列
	
		// フラグ
		//
		private bool			normalize;					// 正規化処理
		private bool			normalizeWin;				// 窓内正規化処理
		
		// 矩形選択処理
		//
		private Rectangle		imageRect;
		private Point			startPt, endPt;
		/// <summary>
		/// True from a StartSelecting that hit the image until EndSelecting, CancelSelecting or a
		/// second StartSelecting.
		/// </summary>
		private bool			selecting;
		private bool			selected;
		
		public int PosX
		{
			get
			{
				return posX;
			}
			set
			{
				posX = value;
			}
		}
		
		public int PosY
		{
			get
			{
				return posY;
			}
			set
			{
				posY = value;
			}
		}
		
		/// <summary>
		/// Fills and returns the shared oneDimX array (not a copy) with row posY scaled to 0..1.
		/// For example, with offset 1 in REAL mode, val is 0.5, so a real part of -1 maps to 0 and
		/// +1 maps to 1. Phase maps -π to 0 and π to 1.
		/// </summary>
		public Single[] GetDataX(MainForm.TabMode tab)
		{
			Mode		mode = MainForm.LWMode[(int)tab];
			LightWave	lw = uStack.LightWave;
			
			double	offset;
			double	val = 1;
			double	valIntensity = 1;
			
			// オフセットの計算
			//
			if (normalize)
				offset = this.LightWavePlus.MaxAmplitude;
			else if (normalizeWin)
				offset = this.LightWavePlus.MaxAmplitudeWin;
			else
				offset = 1;
			
			switch (mode)
			{
				case Mode.INTENSITY:
					val = valIntensity / offset / offset;
					break;
				
				case Mode.PHASE:
					val = valIntensity / 2 / Math.PI;
					break;
					
				case Mode.REAL:
					val = valIntensity / 2 / offset;
					break;
					
				case Mode.IMAGINARY:
					val = valIntensity / 2 / offset;
					break;
		
				case Mode.AMPLITUDE:
					val = valIntensity / offset;
					break;
			}

			int		i;
			int		x;
			int		x_prev = -1;
			
			Single	value = 0;
			
			for (i = 0; i < oneDimX.Length; i++)
			{
				// i/mag は LightWaveオブジェクトの何番目の要素になるのか
				//
				x = (int)(i / mag + 5e-10);
				
				// When consecutive samples hit the same element, value keeps the previous result
				// instead of reading the pixel again.
				if (x != x_prev)
				{
					switch (mode)
					{
						case Mode.AMPLITUDE:
							value = (Single)(lw.get_Pixel(x, this.posY).Amplitude * val);
							break;
						
						case Mode.PHASE:
							value = (Single)((lw.get_Pixel(x, this.posY).Phase + Math.PI) * val);
							break;
							
						case Mode.REAL:
							value = (Single)((lw.get_Pixel(x, this.posY).Real + offset) * val);
							break;
							
						case Mode.IMAGINARY:
							value = (Single)((lw.get_Pixel(x, this.posY).Imag + offset) * val);
							break;
							
						case Mode.INTENSITY:
							value = (Single)(lw.get_Pixel(x, this.posY).Intensity * val);
							break;
					}
				}
				
				oneDimX[i] = value;
				x_prev = x;
			}
			
			return oneDimX;
		}
		
		/// <summary>
		/// This mirrors GetDataX along a column. It uses the vertical scale mag * ratio, reads
		/// column PosX, and returns the shared oneDimY array.
		/// </summary>
		public Single[] GetDataY(MainForm.TabMode tab)
		{
			Mode		mode = MainForm.LWMode[(int)tab];
			LightWave	lw = uStack.LightWave;
			
			double	offset;
			double	val = 1;
			double	valIntensity = 1;
			
			// オフセットの計算
			//
			if (normalize)
				offset = this.LightWavePlus.MaxAmplitude;
			else if (normalizeWin)
				offset = this.LightWavePlus.MaxAmplitudeWin;
			else
				offset = 1;
			
			switch (mode)
			{
				case Mode.INTENSITY:
					val = valIntensity / offset / offset;
					break;
				
				case Mode.PHASE:
					val = valIntensity / 2 / Math.PI;
					break;
					
				case Mode.REAL:
					val = valIntensity / 2 / offset;
					break;
					
				case Mode.IMAGINARY:
					val = valIntensity / 2 / offset;
					break;
		
				case Mode.AMPLITUDE:
					val = valIntensity / offset;
					break;
			}

			int		i;
			int		y;
			int		y_prev = -1;
			
			Single	value = 0;
			
			for (i = 0; i < oneDimY.Length; i++)
			{
				// i/(mag*ratio) は LightWaveオブジェクトの何番目の要素になるのか
				//
				y = (int)(i / (mag * ratio) + 5e-10);
				
				if (y != y_prev)
				{
					switch (mode)
					{
						case Mode.AMPLITUDE:
							value = (Single)(lw.get_Pixel(this.PosX, y).Amplitude * val);
							break;
						
						case Mode.PHASE:
							value = (Single)((lw.get_Pixel(this.PosX, y).Phase + Math.PI) * val);
							break;
							
						case Mode.REAL:
							value = (Single)((lw.get_Pixel(this.PosX, y).Real + offset) * val);
							break;
							
						case Mode.IMAGINARY:
							value = (Single)((lw.get_Pixel(this.PosX, y).Imag + offset) * val);
							break;
							
						case Mode.INTENSITY:
							value = (Single)(lw.get_Pixel(this.PosX, y).Intensity * val);
							break;
					}
				}
				
				oneDimY[i] = value;
				y_prev = y;
			}
			
			return oneDimY;
		}
	
		/// <summary>
		/// Changing the flag discards cached images so the next TabDraw rescales, while setting the
		/// same value keeps them.
		/// </summary>
		public bool Normalize
		{
			set
			{
				if (normalize != value)
				{
					DisposeAllImage();
					normalize = value;
				}
			}
		}
		
		public bool NormalizeWin
		{
			set
			{
				if (normalizeWin != value)
				{
					DisposeAllImage();
					normalizeWin = value;
				}
			}
		}

		/// <summary>
		/// すべてのイメージを破棄する。SetBitmap してからタブイメージの変化があると
		/// 効力がある（自動的に TabDraw が呼ばれて反映される）。
		/// </summary>
		public void DisposeAllImage()
		{
			oneDimX = null;
			oneDimY = null;
			
			foreach (PictureBox pb in tabPictures)
			{
				if (pb.Image != null)
					pb.Image.Dispose();
				pb.Image = null;
			}
			
			foreach (TabPage tp in tabPages)
			{
				tp.Font = new Font(tp.Font, tp.Font.Style);		// 再描画を促す
			}
		}
		
		public void InvalidateImage()
		{
			DisposeAllImage();
			return;
		}

		/// <summary>
		/// 画像の左下原点のY座標から画面左上座標系のY座標に変換する。
		/// 画像の高さと整合させること。
		/// </summary>
		private int ImageY(int lwY)
		{
			return 255 - lwY;
		}

		/// <summary>
		/// 指定したビットマップイメージにモードから算出した情報をセットする。
		/// </summary>
		private void SetBitmap(Bitmap bm, Mode mode)
		{
			LightWave	lw = uStack.LightWave;
			
			double	offset;			// オフセット
			double	val = 1;		// 倍率
			double	valIntensity = 1;
			
			// 強度の倍率をセットする
			//
			if (IsOneDimensional)
			{
				valIntensity = 255;
			}
			else
			{
				valIntensity = 255;
			}
			// オフセットの計算
			//
			if (normalize)
				offset = this.LightWavePlus.MaxAmplitude;
			else if (normalizeWin)
				offset = this.LightWavePlus.MaxAmplitudeWin;
			else
				offset = 1;
			
			switch (mode)
			{
				case Mode.INTENSITY:
					val = valIntensity / offset / offset;
					break;
				
				case Mode.PHASE:
					val = (double)255 / 2 / Complex.PI;
					break;
					
				case Mode.REAL:
					val = (double)255 / 2 / offset;
					break;
					
				case Mode.IMAGINARY:
					val = (double)255 / 2 / offset;
					break;
		
				case Mode.AMPLITUDE:
					val = (double)255 / offset;
					break;
			}

			// 画像の高さ
			//
			int height = bm.Height;
			
			// １次元の場合は高さ１で描画
			//
			Pen pen = Pens.Black;
			Graphics g = null;
			
			if (IsOneDimensional)
			{
				g = Graphics.FromImage(bm);
				g.Clear(Color.White);
				// With height 1, only j = 0 runs, so posY stays 0 and each column contributes one
				// graph point.
				height = 1;
			}

			int i, j;
			int posX = 0, posY = 0;
			int posX_prev = -1, posY_prev = -1;
			
			int col = 0;
			int col_prev = 0;		// 前の値（１次元グラフの場合線を引くのに必要）
			
			double	buf;
			
			for (i = 0; i < bm.Width; i++)
			{
				for (j = 0; j < height; j++)
				{
					// i/mag は LightWaveオブジェクトの何番目の要素になるのか
					//
					posX = (int)(i / mag + 5e-10);
					posY = (int)(j / (mag * ratio) + 5e-10);
					// 要素の値が新しい位置の時だけ値を計算する
					//
					if (posX != posX_prev || posY != posY_prev)
					{
						switch (mode)
						{
							case Mode.AMPLITUDE:
								// 振幅と長さの比較
								//
								// ここで lw.get_Pixel(posX, posY).Amplitude を指定せずに
								// lw.get_Pixel(posX, posY) などとすると、複数回の Amplitude アクセスが発生しパフォーマンスが低下します
								//
								buf = lw.get_Pixel(posX, posY).Amplitude;
								col = (int)(buf * val);
								break;
							
							case Mode.IMAGINARY:
								buf = lw.get_Pixel(posX, posY).Imag;
								col = (int)((buf + offset) * val);
								break;
								
							case Mode.REAL:
								buf = lw.get_Pixel(posX, posY).Real;
								col = (int)((buf + offset) * val);
								break;
								
							case Mode.PHASE:
								buf = lw.get_Pixel(posX, posY).Phase;
								col = (int)((buf + Math.PI) * val);
								break;
								
							case Mode.INTENSITY:
								buf = lw.get_Pixel(posX, posY).Intensity;
								col = (int)(buf * val);
								break;
						}

						// 色の範囲チェック
						if (!IsOneDimensional)
						{
							if (col > 255)
								col = 255;
						}
						if (col < 0)
							col = 0;
					}
		
					if (IsOneDimensional)
					{
						// The first column only seeds col_prev. Each later column draws a segment
						// from the previous level to the current one.
						if (i == 0)
							col_prev = col;
						else
							g.DrawLine(pen, i - 1, ImageY(col_prev), i, ImageY(col));
					}
					else
					{
						// The rows are flipped; for example, with height 100, j = 0 is written to
						// row 99.
						bm.SetPixel(i, (bm.Height - j - 1), table[col]);
					}
					
					posX_prev = posX;
					posY_prev = posY;
					col_prev = col;
				}
			}
			
			// 補助線の表示
			//
			if (IsOneDimensional && mode == Mode.PHASE)
			{
				// Phase 0 gives level 127, which ImageY puts on row 128. The dotted lines at 64
				// and 192 match about +π/2 (level 191) and -π/2 (level 63).
				g.DrawLine(Pens.Blue, 0, 128, bm.Width, 128);
				Pen linePen = new Pen(Color.Blue);
				linePen.DashStyle = DashStyle.Dot;
				g.DrawLine(linePen, 0, 64, bm.Width, 64);
				g.DrawLine(linePen, 0, 192, bm.Width, 192);
				linePen.Dispose();
			}
			
			if (g != null)
				g.Dispose();
		}
		
		/// <summary>
		/// TabImageProvider クラスの新しいインスタンスを初期化します。
		/// </summary>
		public TabImageProvider(PictureBox[] pb, TabPage[] tp)
		{
			// アンドゥスタックの初期化
			//
			uStack = new UndoStack(10);		// アンドゥの回数は10回
			mag = 1;
			ratio = 1;
			
			this.tabPictures = pb;
			this.tabPages = tp;

			table = new Color[256];
			for (int i = 0; i < table.Length; i++)
			{
				// The table is gray, with equal red, green and blue, so 0 is black and 255 is
				// white.
				table[i] = Color.FromArgb(i, i, i);
			}
			
			normalize = false;
			normalizeWin = false;
			selected = false;
			selecting = false;
			endPt = startPt = Point.Empty;
		}

		/// <summary>
		/// タブイメージを描く。
		/// </summary>
		public void TabDraw(MainForm.TabMode tab)
		{
			// まずは一次元データを作っておく
			//
			if (oneDimX == null)
				oneDimX = new Single[(int)(uStack.LightWave.Nx * mag)];
			
			if (oneDimY == null)
				oneDimY = new Single[(int)(uStack.LightWave.Ny * mag * ratio)];
			
			if (tabPictures[(int)tab].Image == null)			// その際 PictureBox オブジェクトへの情報が未格納なら、
			{
				Bitmap bm = null;

				// １次元の情報なら高さは256に、そうでなければ、フレームの大きさに描く
				//
				if (IsOneDimensional)
				{
					bm = new Bitmap((int)(uStack.LightWave.Nx * mag), 256);
				}
				else
				{
					bm = new Bitmap((int)(uStack.LightWave.Nx * mag), (int)(uStack.LightWave.Ny * mag * ratio));
				}
				
				// 新しいビットマップイメージと設定を PictureBox にセット
				//
				switch (tab)
				{
					case MainForm.TabMode.Amp:
						SetBitmap(bm, Mode.AMPLITUDE);
						break;

					case MainForm.TabMode.Phase:
						SetBitmap(bm, Mode.PHASE);
						break;

					case MainForm.TabMode.Real:
						SetBitmap(bm, Mode.REAL);
						break;

					case MainForm.TabMode.Imag:
						SetBitmap(bm, Mode.IMAGINARY);
						break;

					case MainForm.TabMode.Inten:
						SetBitmap(bm, Mode.INTENSITY);
						break;
				}

				// Storing the bitmap here is what keeps later calls for this tab from redrawing
				// until DisposeAllImage clears it.
				tabPictures[(int)tab].Image = bm;
	
				tabPictures[(int)tab].Refresh();
				tabPages[(int)tab].Refresh();
			}
		}
		
		public double Magnify
		{
			get
			{
				return mag;
			}
			set
			{
				if (mag != value)
				{
					mag = value;
					
					// 画像が不定になるので明示的に破棄しなければならない
					//
					DisposeAllImage();
				}
			}
		}
		
		public double Ratio
		{
			get
			{
				return ratio;
			}
			set
			{
				if (ratio != value)
				{
					ratio = value;
					
					// 画像が不定になるので明示的に破棄しなければならない
					//
					DisposeAllImage();
				}
			}
		}
		
		/// <summary>
		/// Sets the ratio to LightWave.Py / LightWave.Px when true, or to 1 when false. For
		/// example, Px 1 and Py 2 give ratio 2, which doubles the drawn height of each row.
		/// </summary>
		public bool PhysicalAspect
		{
			set
			{
				double	val;
				if (value)
					val = (double)uStack.LightWave.Py / (double)uStack.LightWave.Px;
				else
					val = (double)1;
				
				if (val != this.Ratio)
					DisposeAllImage();
				
				this.Ratio = val;
			}
		}

		/// <summary>
		/// Returns 0 with no LightWave and 256 for 1D graphs; otherwise it returns the scaled
		/// bitmap height that TabDraw uses.
		/// </summary>
		public int Height
		{
			get
			{
				if (LightWave == null)
					return 0;
				else 
				{
					if (IsOneDimensional)
						return 256;		// 1次元の情報なら高さは256に
					else
						return (int)(uStack.LightWave.Ny * mag * ratio);
				}
			}
		}
		
		public int Width
		{
			get
			{
				if (uStack.LightWave == null)
					return 0;
				else
					return (int)(LightWave.Nx * mag);
			}
		}
		
		public UndoStack UndoStack
		{
			get
			{
				return uStack;
			}
		}
		
		public LightWave LightWave
		{
			get
			{
				return UndoStack.LightWave;
			}
			set
			{
				UndoStack.SetNewLightWave(value);
				DisposeAllImage();
			}
		}
		
		public LightWavePlus LightWavePlus
		{
			get
			{
				return UndoStack.LightWavePlus;
			}
		}
		
		public bool IsFrequency
		{
			get
			{
				return (LightWave.Form == ComplexForm.SPECTRUM);
			}
		}
		
		public bool	IsOneDimensional
		{
			get
			{
				return (LightWave.Ny == 1);
			}
		}
		
		public bool	Selecting
		{
			get
			{
				return selecting;
			}
		}
	
		/// <summary>
		/// The Count check keeps an empty UndoStack from reading its LightWavePlus.
		/// </summary>
		public bool Selected
		{
			get
			{
				return uStack.Count > 0 && uStack.LightWavePlus.Selected;
			}
			set
			{
				uStack.LightWavePlus.Selected = value;
			}
		}
		
		/// <summary>
		/// Centers the image on each axis where it fits and otherwise pins it to 0, then caches the
		/// result in imageRect. For example, a 200-wide image in a 300-wide frame gets x = 50.
		/// </summary>
		public Rectangle GetImageRect(PictureBox pb)
		{
			Rectangle fRect = pb.ClientRectangle;

			GraphicsUnit	units = GraphicsUnit.Pixel;
			
			// フレームに対するビットマップイメージの大きさ（座標系）
			// 
			Rectangle imageBounds = Rectangle.Truncate(pb.Image.GetBounds(ref units));

			// imageRect: 描画されたビットマップイメージのフレーム上での矩形
			// 
			int x, y;

			if (imageBounds.Width <= fRect.Width)			// 横方向に全部入っているなら
				x = (fRect.Width - imageBounds.Width) / 2;	// 中央に置く
			else
				x = 0;
	
			if (imageBounds.Height <= fRect.Height)			// 縦方向に全部入っているなら
				y = (fRect.Height - imageBounds.Height) / 2;	// 中央に置く
			else
				y = 0;

			imageRect = new Rectangle(	x,
										y,
										imageBounds.Width,
										imageBounds.Height);
			
			return imageRect;
		}
		
		/// <summary>
		/// Converts LightWave.Window, which has a bottom-left origin and a negative height, into a
		/// client rectangle. For example, with a 200×200 image, Nx = Ny = 100, Left 10, Width 21
		/// and Top 30, it gives X 20, Width 40 and Y 140. ImageRect.Location is then added.
		/// </summary>
		public Rectangle GetSelectRect(PictureBox pb)
		{
			Rectangle	r = new Rectangle();

			// 描画されたビットマップイメージの大きさ（フレーム上での座標系）
			// x, y, width, height
			//
			RectangleF	imageRectLocal = GetImageRect(pb);
			
			// 選択矩形 (left, top, width, height)
			//              ^    ^  ^~~~~~~~^
			//           ==[0, LW.Nx-1]  [0, LW.Ny-1]==
			//           ===============[0, Nx][0, Ny]==
			//
			RectangleF	selectRectLW = (RectangleF)LightWave.Window;

			// Clientエリアの選択矩形の計算
			//
			if (IsOneDimensional)
			{
				r.X = (int)(imageRectLocal.Width * selectRectLW.Left / LightWave.Nx);
				r.Y = 0;
				r.Width = (int)(imageRectLocal.Width * (selectRectLW.Width - 1) / LightWave.Nx);
				r.Height = (int)imageRectLocal.Height;
				
				// ImageRect reads the field that GetImageRect just refreshed above.
				r.Offset(ImageRect.Location);
			}
			else
			{
				r.X = (int)(imageRectLocal.Width * selectRectLW.Left / LightWave.Nx);
				r.Y = (int)(imageRectLocal.Height * (1.0 - (selectRectLW.Top / LightWave.Ny)));
				r.Width = (int)(imageRectLocal.Width * (selectRectLW.Width - 1) / LightWave.Nx);
				r.Height = (int)(imageRectLocal.Height * (Math.Abs(selectRectLW.Height) - 1) / LightWave.Ny);
				
				r.Offset(ImageRect.Location);
			}

			return r;
		}

		/// <summary>
		/// Maps a LightWave point to pixels with Y flipped. Unlike GetSelectRect, it does not add
		/// ImageRect.Location, so the result is relative to the image's top-left.
		/// </summary>
		public Point GetClientPoint(PictureBox pb, PointF p)
		{
			int x, y;
			
			// 描画されたビットマップイメージの大きさ（フレーム上での座標系）
			// x, y, width, height
			//
			RectangleF	imageRectLocal = GetImageRect(pb);
			
			x = (int)(imageRectLocal.Width * p.X / LightWave.Nx);
			y = (int)(imageRectLocal.Height * (1.0 - (p.Y / LightWave.Ny)));
			
			return new Point(x, y);
		}

		/// <summary>
		/// This is the inverse of GetClientPoint and includes the image offset. For example, with r
		/// = (50, 0, 200, 200) and Nx = Ny = 100, the point (150, 50) gives (50, 75).
		/// </summary>
		public Point GetLWPoint(PictureBox pb, PointF p)
		{
			Rectangle	r = GetImageRect(pb);
			
			// X
			//
			// (p.X - r.X) / r.Width * LightWave.Nx;
			//
			// Y
			//
			// r.Height: 0 <--> r.Top から r.Bottom 0 <--> LightWave.Ny まで画像の大きさを変える
			// r.Top:    r.Top から見たピクセルの位置オフセットを得る     (= 画面左上からの距離）
			// (1.0 - ((p.Y - r.Y) / r.Height)) * LightWave.Ny; --> 1.0 は全体からのオフセットで左下原点に変換する

			return new Point(
				(int)((p.X - (double)r.X) / r.Width * LightWave.Nx),
				(int)((1.0 - ((p.Y - (double)r.Y) / r.Height)) * LightWave.Ny));
		}
		
		public Rectangle ImageRect
		{
			get
			{
				return imageRect;
			}
		}
		
		/// <summary>
		/// In 1D mode, Y is pinned to the image top here, and EndPt pins it to the bottom, so the
		/// selection always spans the full graph height.
		/// </summary>
		private Point StartPt
		{
			get
			{
				return startPt;
			}
			set
			{
				if (IsOneDimensional)
					startPt.Y = imageRect.Top;
				else
					startPt.Y = value.Y;
				
				startPt.X = value.X;
			}
		}
		
		private Point EndPt
		{
			get
			{
				return endPt;
			}
			set
			{
				if (IsOneDimensional)
					endPt.Y = imageRect.Bottom - 1;
				else
					endPt.Y = value.Y;
				
				endPt.X = value.X;
			}
		}
		
		/// <summary>
		/// DrawRectangle paints the right and bottom edges at X+Width and Y+Height, just outside
		/// the rectangle itself. Inflating by 1 makes the invalidated area include those edges, and
		/// Update repaints them before the next outline is drawn.
		/// </summary>
		private void RemoveRect(PictureBox pb)
		{
			Rectangle r = Rect(StartPt, EndPt);
			
			r.Inflate(1, 1);
			pb.Invalidate(r);
			pb.Update();
		}
		
		/// <summary>
		/// Clamps to the last pixel inside the image. For example, with imageRect X 50 and Width
		/// 200, x = 300 becomes 249.
		/// </summary>
		private Point GetEndPoint(Point pt)
		{
			int x, y;

			// ドラッグしている位置をイメージの範囲内に収める
			//
			if (pt.X >= imageRect.Right)
				x=imageRect.Right-1;
			else if (pt.X < imageRect.Left)
				x=imageRect.Left;
			else
				x = pt.X;
				
			if (pt.Y >= imageRect.Bottom)
				y=imageRect.Bottom-1;
			else if (pt.Y < imageRect.Top)
				y=imageRect.Top;
			else
				y=pt.Y;
			
			return new Point(x, y);
		}
		
		/// <summary>
		/// Calling this while a selection is in progress cancels it instead of starting a new one.
		/// A press outside the image starts nothing.
		/// </summary>
		public void StartSelecting(PictureBox pb, Point pt)
		{
			// 最初のほうはスキップ（Usercontrolの呼び出しタイミングの問題）
			//
			if (selecting == false)
			{
				GetImageRect(pb);
				
				if (ImageRect.Contains(pt))
				{
					selecting = true;
					StartPt = EndPt = pt;
				}
				else
					selecting = false;
			}
			else
				selecting = false;
		}
		
		public void ContinueSelecting(PictureBox pb, Point pt)
		{
			// 最初のほうはスキップ（Usercontrolの呼び出しタイミングの問題）
			//
			if (selecting == true)
			{
				RemoveRect(pb);
				EndPt = GetEndPoint(pt);
				
				// The outline is drawn straight onto the control rather than into the bitmap, so
				// it is not kept across repaints; RemoveRect relies on this to erase it.
				Graphics g = pb.CreateGraphics();
				g.DrawRectangle(Pens.Red, Rect(StartPt, EndPt));
				g.Dispose();
			}
		}
		
		public void EndSelecting(PictureBox pb, Point pt)
		{
			// 最初のほうはスキップ（Usercontrolの呼び出しタイミングの問題）
			//
			if (selecting == true)
			{
				RemoveRect(pb);
				EndPt = GetEndPoint(pt);
				
				// 選択矩形の作成
				// Left, Top は左上からのオフセット（Leftをキーに昇順に並べれれる）
				// Width, Height は左上の点からはじめてその大きさを格納
				//
				Rectangle rect = Rect(StartPt, EndPt);
				// The +1 makes the size count pixels inclusively, so a click with no drag still
				// covers one pixel.
				rect.Width += 1;
				rect.Height +=1;
				
				Rectangle	rectLW;
				
				if (IsOneDimensional)
				{
					rectLW = new Rectangle(
						(int)((rect.X - (double)imageRect.X) / imageRect.Width * LightWave.Nx),
						1,
						(int)(rect.Width / (double)imageRect.Width * LightWave.Nx),
						-1);		// Y方向には変化していないということ
				}
				else
				{
					// For example, with imageRect (50, 0, 200, 200), Nx = Ny = 100 and rect (70,
					// 40, 41, 21), this gives (10, 80, 20, -10). The negative height runs downward
					// from the top edge, and the int casts truncate toward zero.
					rectLW = new Rectangle(
						(int)((rect.X - (double)imageRect.X) / imageRect.Width * LightWave.Nx),
						(int)((1.0 - ((rect.Y - (double)imageRect.Y) / imageRect.Height)) * LightWave.Ny),						// rect.Y から ImageRect.Y の距離（幅をピクセル，高さを量子化して）× (-1)（左上から左下原点座標系に）
						(int)(rect.Width / (double)imageRect.Width * LightWave.Nx),
						(int)(-rect.Height / (double)imageRect.Height * LightWave.Ny));		// 高さは -1 倍して左下原点座標系に（同じ座標系に合わせる）
				}
				// LightWaveオブジェクトに設定
				//
				LightWave.Window = rectLW;

				// フラグのセット
				//
				Selected = true;
			}
			
			// The state is reset even when no selection was active, so a stray mouse-up leaves
			// nothing pending.
			selecting = false;
		}
		
		/// <summary>
		/// This erases the outline using the last StartPt and EndPt, so it must run before those
		/// points change.
		/// </summary>
		public void CancelSelecting(PictureBox pb)
		{
			RemoveRect(pb);
			
			selecting = false;
			selected = false;
		}
		
		// コントロール左上を原点とした矩形を作成
		private Rectangle Rect(Point ptBeg, Point ptEnd)
		{
			return new Rectangle(
				Math.Min(ptBeg.X, ptEnd.X),
				Math.Min(ptBeg.Y, ptEnd.Y),
				Math.Abs(ptEnd.X - ptBeg.X),
				Math.Abs(ptEnd.Y - ptBeg.Y));
		}
	}
}
