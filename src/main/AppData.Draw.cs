/*
 * Draws shared UI pieces onto a Graphics: titled windows, framed boxes with corner sprites,
 * rounded rectangles, bevelled panels, and the sprites of one Seb frame either scaled or taken
 * from a shifted cell of their image. DrawWindow and DrawBox move their Y coordinates down by half
 * of GameForm.VIEW_Y plus an optional OY, and their shorter overloads pass an OY of 0. Each piece
 * sets the color on g before it fills or outlines, so the last color set stays on g afterwards.
 */
namespace main {

    public partial class AppData
	{
		public void DrawWindow(kairo.unity.ui.Graphics g, int GWidth, int GHeight, int GTop, string T_S)
		{
			this.DrawWindow(g, GWidth, GHeight, GTop, T_S, 0);
		}
		public void DrawWindow(kairo.unity.ui.Graphics g, int GWidth, int GHeight, int GTop, string T_S, int OY)
		{
			kairo.unity.ui.Font defFont = g.GetFont(null);
			int GSPACE = 240;
			int GY = 240;
			// The fill's top is OY + VIEW_Y/2 + 120 - GHeight/2 + GTop; for example, with OY 0,
			// GHeight 100 and GTop 0 it is VIEW_Y/2 + 70.
			OY += form.GameForm.VIEW_Y / 2;
			g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(255, 235, 207));
			// The window is centered on x 120, which is also GSPACE/2; a GWidth of 100 gives a
			// left edge at 70.
			g.FillRect((float)(120 - GWidth / 2), (float)(OY + GY / 2 - GHeight / 2 + GTop), (float)GWidth, (float)GHeight);
			g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(199, 146, 105));
			// The outer outline starts one pixel left of the fill and two pixels above it.
			g.DrawRect((float)(GSPACE / 2 - GWidth / 2 - 1), (float)(OY + GY / 2 - GHeight / 2 - 1 + GTop - 1), (float)(GWidth + 1), (float)(GHeight + 2));
			g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(239, 239, 221));
			g.DrawRect((float)(GSPACE / 2 - GWidth / 2), (float)(OY + GY / 2 - GHeight / 2 - 1 + GTop), (float)(GWidth - 1), (float)GHeight);
			// A strip 17 pixels high from img[30] is copied across the window's top; its source x
			// equals its destination x.
			g.DrawImage(this.resCom_.img[30], (float)(120 - GWidth / 2 + 1), (float)(OY + GY / 2 - GHeight / 2 + GTop), 120 - GWidth / 2 + 1, 0, GWidth - 2, 17);
			g.SetColor(form.SubForm.SC_WINDOW_TITLE);
			// With a null title the window is still drawn, and the title color is left set on g.
			if (T_S == null)
			{
				return;
			}
			// The title is centered on x 120 by its font width and drawn two pixels below the
			// fill's top.
			g.DrawString(T_S, (float)(120 - defFont.StringWidth(T_S) / 2), (float)(OY + GY / 2 - GHeight / 2 - 1 + GTop + 3));
		}
		public void DrawBox(kairo.unity.ui.Graphics g, int BoxX1, int BoxY1, int BoxX2, int BoxY2)
		{
			this.DrawBox(g, BoxX1, BoxY1, BoxX2, BoxY2, 0);
		}
		public void DrawBox(kairo.unity.ui.Graphics g, int BoxX1, int BoxY1, int BoxX2, int BoxY2, int OY)
		{
			// The size is taken before the Y values are shifted, so the shift moves the box
			// without changing its height.
			int boxW = BoxX2 - BoxX1;
			int boxH = BoxY2 - BoxY1;
			BoxY1 += form.GameForm.VIEW_Y / 2 + OY;
			BoxY2 += form.GameForm.VIEW_Y / 2 + OY;
			g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(255, 255, 255));
			// Three outlines follow, each one pixel further inside than the last.
			g.FillRect((float)BoxX1, (float)BoxY1, (float)boxW, (float)boxH);
			g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(232, 187, 161));
			g.DrawRect((float)BoxX1, (float)BoxY1, (float)(boxW - 1), (float)(boxH - 1));
			g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(242, 221, 225));
			g.DrawRect((float)(BoxX1 + 1), (float)(BoxY1 + 1), (float)(boxW - 2 - 1), (float)(boxH - 2 - 1));
			g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(255, 255, 255));
			g.DrawRect((float)(BoxX1 + 2), (float)(BoxY1 + 2), (float)(boxW - 4 - 1), (float)(boxH - 4 - 1));
			// Corner frames 0 to 3 of seb[27] are drawn at top-left, top-right, bottom-right and
			// bottom-left, at the shifted coordinates.
			this.resCom_.seb[27].DrawFrame(g, (float)BoxX1, (float)BoxY1, this.resCom_.img, 0, -1);
			this.resCom_.seb[27].DrawFrame(g, (float)BoxX2, (float)BoxY1, this.resCom_.img, 1, -1);
			this.resCom_.seb[27].DrawFrame(g, (float)BoxX2, (float)BoxY2, this.resCom_.img, 2, -1);
			this.resCom_.seb[27].DrawFrame(g, (float)BoxX1, (float)BoxY2, this.resCom_.img, 3, -1);
		}
		public void DrawArcRect(kairo.unity.ui.Graphics g, int x, int y, int w, int h, int r)
		{
			// Each straight edge stops r short of both corners, and a quarter arc in a 2r square
			// closes each corner.
			g.DrawLine((float)x, (float)(y + r), (float)x, (float)(y + h - r), 1f);
			g.DrawLine((float)(x + w), (float)(y + r), (float)(x + w), (float)(y + h - r), 1f);
			g.DrawLine((float)(x + r), (float)y, (float)(x + w - r), (float)y, 1f);
			g.DrawLine((float)(x + r), (float)(y + h), (float)(x + w - r), (float)(y + h), 1f);
			g.DrawArc((float)x, (float)y, (float)(r * 2), (float)(r * 2), 90f, 90f, 1f);
			g.DrawArc((float)x, (float)(y + h - r * 2), (float)(r * 2), (float)(r * 2), 180f, 90f, 1f);
			g.DrawArc((float)(x + w - r * 2), (float)y, (float)(r * 2), (float)(r * 2), 0f, 90f, 1f);
			g.DrawArc((float)(x + w - r * 2), (float)(y + h - r * 2), (float)(r * 2), (float)(r * 2), 270f, 90f, 1f);
		}
		public void FillArcRect(kairo.unity.ui.Graphics g, int x, int y, int w, int h, int r)
		{
			int r2 = r * 2;
			// Two side strips, top and bottom strips and a center rect cover all but the corners;
			// for example, w 40, h 20 and r 5 give 5x10 side strips and a 30x10 center.
			g.FillRect((float)x, (float)(y + r), (float)r, (float)(h - r2));
			g.FillRect((float)(x + w - r), (float)(y + r), (float)r, (float)(h - r2));
			g.FillRect((float)(x + r), (float)y, (float)(w - r2), (float)r);
			g.FillRect((float)(x + r), (float)(y + h - r), (float)(w - r2), (float)r);
			g.FillRect((float)(x + r), (float)(y + r), (float)(w - r2), (float)(h - r2));
			g.FillArc((float)x, (float)y, (float)(r * 2), (float)(r * 2), 90f, 90f);
			g.FillArc((float)x, (float)(y + h - r * 2), (float)(r * 2), (float)(r * 2), 180f, 90f);
			g.FillArc((float)(x + w - r * 2), (float)y, (float)(r * 2), (float)(r * 2), 0f, 90f);
			g.FillArc((float)(x + w - r * 2), (float)(y + h - r * 2), (float)(r * 2), (float)(r * 2), 270f, 90f);
		}
		public void DrawFillArcRect(kairo.unity.ui.Graphics g, int x, int y, int w, int h, int r, int r0, int g0, int b0, int r1, int g1, int b1)
		{
			// The fill is inset one pixel and drawn first, so the outline is drawn over its edge.
			g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(r0, g0, b0));
			this.FillArcRect(g, x + 1, y + 1, w - 2, h - 2, r);
			g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(r1, g1, b1));
			this.DrawArcRect(g, x, y, w - 1, h - 1, r);
		}
		public void Draw3DBox(kairo.unity.ui.Graphics g, int offset_x, int offset_y, int width, int height, int[][] colors)
		{
			int panel_x = offset_x;
			int panel_y = offset_y;
			int panel_width = width;
			int panel_height = height;
			// colors holds rows of R,G,B: row 0 for the outer outline, row 2 for the top and left
			// inner lines, row 3 for the bottom and right ones, and row 1 for the center fill.
			g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(colors[0][0], colors[0][1], colors[0][2]));
			g.DrawRect((float)panel_x, (float)panel_y, (float)(panel_width - 1), (float)(panel_height - 1));
			int clip_panel_x = offset_x + 1;
			int clip_panel_y = offset_y + 1;
			int clip_panel_width = width - 2;
			int clip_panel_height = height - 2;
			g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(colors[2][0], colors[2][1], colors[2][2]));
			g.DrawLine((float)clip_panel_x, (float)clip_panel_y, (float)(clip_panel_x + clip_panel_width - 1), (float)clip_panel_y, 1f);
			// The left line starts one pixel lower than the top line, so the shared corner pixel
			// is drawn only once.
			g.DrawLine((float)clip_panel_x, (float)(clip_panel_y + 1), (float)clip_panel_x, (float)(clip_panel_y + clip_panel_height - 2), 1f);
			g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(colors[3][0], colors[3][1], colors[3][2]));
			g.DrawLine((float)clip_panel_x, (float)(clip_panel_y + clip_panel_height - 1), (float)(clip_panel_x + clip_panel_width - 1), (float)(clip_panel_y + clip_panel_height - 1), 1f);
			g.DrawLine((float)(clip_panel_x + clip_panel_width - 1), (float)(clip_panel_y + 1), (float)(clip_panel_x + clip_panel_width - 1), (float)(clip_panel_y + clip_panel_height - 2), 1f);
			int clip_clip_panel_x = offset_x + 2;
			int clip_clip_panel_y = offset_y + 2;
			int clip_clip_panel_width = width - 4;
			int clip_clip_panel_height = height - 4;
			g.SetColor(kairo.unity.ui.Graphics.GetColorOfRGB(colors[1][0], colors[1][1], colors[1][2]));
			// The fill is inset two pixels on every side, inside both the outline and the bevel
			// lines.
			g.FillRect((float)clip_clip_panel_x, (float)clip_clip_panel_y, (float)clip_clip_panel_width, (float)clip_clip_panel_height);
		}
		public bool IsTopForm(kairo.unity.form.FormBase formBase)
		{
			form.FormManager instance = form.FormManager.GetInstance();
			// The casts to object make this a reference comparison with the top form.
			return (object)formBase == (object)instance.GetTopForm();
		}
		public int DrawSeb(kairo.unity.ui.Graphics g, int x, int y, kairo.unity.ui.Seb seb, kairo.unity.ui.Image[] imgs, int frame, int w1000, int h1000)
		{
			return this.DrawSeb(g, x, y, seb, imgs, frame, w1000, h1000, -1, -1);
		}
		/// <summary>
		/// Returns the rightmost x that any sprite reaches, or x when nothing is drawn; w1000 and
		/// h1000 scale the size per thousand, and a width of 40 at 500 draws 20 wide.
		/// </summary>
		public int DrawSeb(kairo.unity.ui.Graphics g, int x, int y, kairo.unity.ui.Seb seb, kairo.unity.ui.Image[] imgs, int frame, int w1000, int h1000, int maxWidth, int maxHeight)
		{
			int wfx = x;
			w1000 = Clamp(w1000, 0, 1000);
			h1000 = Clamp(h1000, 0, 1000);
			// A zero scale on either axis draws nothing.
			if (w1000 <= 0 || h1000 <= 0)
			{
				return wfx;
			}
			int[][] sprites = seb.GetSprites(frame);
			for (int i = 0; i < sprites.Length; i += 1)
			{
				int[] param = sprites[i];
				// A maxWidth or maxHeight of -1 keeps each sprite's own size; any other value
				// replaces it for every sprite.
				int sw = maxWidth;
				int sh = maxHeight;
				if (sw == -1)
				{
					sw = param[4];
				}
				if (sh == -1)
				{
					sh = param[5];
				}
				kairo.unity.ui.Image seImg = imgs[param[1]];
				// Sprite params, as used here: [1] image index, [2] and [3] source x and y, [4]
				// and [5] size, [6] and [7] drawing offset. The scaled size is rounded down by
				// integer division.
				g.DrawImage(seImg, (float)(x + param[6]), (float)(y + param[7]), param[2], param[3], (sw * w1000) / 1000, (sh * h1000) / 1000);
				// For example, with x 10, offset 4 and a scaled width of 20, this sprite reaches
				// 34.
				int rx = x + param[6] + (sw * w1000) / 1000;
				if (wfx < rx)
				{
					wfx = rx;
				}
			}
			return wfx;
		}
		/// <summary>
		/// ucnt moves the source x along by whole sprite widths to pick a cell in a horizontal
		/// strip; a source x of 0, a width of 16 and a ucnt of 3 read from x 48.
		/// </summary>
		public void DrawSeb(kairo.unity.ui.Graphics g, int x, int y, kairo.unity.ui.Seb seb, kairo.unity.ui.Image[] imgs, int frame, int ucnt)
		{
			int[][] sprites = seb.GetSprites(frame);
			for (int i = 0; i < sprites.Length; i += 1)
			{
				int[] param = sprites[i];
				kairo.unity.ui.Image seImg = imgs[param[1]];
				if (param[2] + ucnt * param[4] + param[4] < seImg.GetWidth())
				{
					g.DrawImage(seImg, (float)(x + param[6]), (float)(y + param[7]), param[2] + ucnt * param[4], param[3], param[4], param[5]);
				}
				else
				{
					g.DrawImage(seImg, (float)(x + param[6]), (float)(y + param[7]), param[2] + ucnt * param[4], param[3], param[4], param[5]);
				}
			}
		}
		/// <summary>
		/// vcnt does the same downward: it moves the source y by whole sprite heights to pick a
		/// cell in a vertical strip.
		/// </summary>
		public void DrawSebV(kairo.unity.ui.Graphics g, int x, int y, kairo.unity.ui.Seb seb, kairo.unity.ui.Image[] imgs, int frame, int vcnt)
		{
			int[][] sprites = seb.GetSprites(frame);
			for (int i = 0; i < sprites.Length; i += 1)
			{
				int[] param = sprites[i];
				kairo.unity.ui.Image seImg = imgs[param[1]];
				if (param[3] + vcnt * param[5] + param[5] < seImg.GetHeight())
				{
					g.DrawImage(seImg, (float)(x + param[6]), (float)(y + param[7]), param[2], param[3] + vcnt * param[5], param[4], param[5]);
				}
				else
				{
					g.DrawImage(seImg, (float)(x + param[6]), (float)(y + param[7]), param[2], param[3] + vcnt * param[5], param[4], param[5]);
				}
			}
		}
    }

}
