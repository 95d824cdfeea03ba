// Stand-in for the third-party CircularProgress spinner control (no registry serves it): a ring
// of segments, one of them highlighted, that moves on while the control is Enabled and Visible.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CircularProgress.SpinningProgress
{
	/// <summary>
	/// Draws a ring of twelve dots with one dark. A timer moves the dark dot one place per tick,
	/// and runs only while the control is both Enabled and Visible. TransistionSegment sets the
	/// dark dot, modulo twelve.
	/// </summary>
	public class SpinningProgress : Control
	{
		private const int SegmentCount = 12;

		private Timer mTimer;
		private int mSegment;
		private int mTransistionSegment;

		public SpinningProgress()
		{
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
			mTimer = new Timer();
			mTimer.Interval = 100;
			mTimer.Tick += new EventHandler(mTimer_Tick);
		}

		/// <summary>
		/// Milliseconds between two steps of the highlighted segment.
		/// </summary>
		public double AutoIncrementFrequency
		{
			get { return mTimer.Interval; }
			set { mTimer.Interval = Math.Max(1, (int)value); }
		}

		/// <summary>
		/// The highlighted segment.
		/// </summary>
		public int TransistionSegment
		{
			get { return mTransistionSegment; }
			set
			{
				mTransistionSegment = value;
				mSegment = value % SegmentCount;
				Invalidate();
			}
		}

		protected override void OnEnabledChanged(EventArgs e)
		{
			base.OnEnabledChanged(e);
			UpdateTimer();
		}

		protected override void OnVisibleChanged(EventArgs e)
		{
			base.OnVisibleChanged(e);
			UpdateTimer();
		}

		private void UpdateTimer()
		{
			mTimer.Enabled = Enabled && Visible;
		}

		private void mTimer_Tick(object sender, EventArgs e)
		{
			mSegment = (mSegment + 1) % SegmentCount;
			Invalidate();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
			float size = Math.Min(Width, Height);
			float dot = size / 6f;
			float radius = size / 2f - dot;
			for (int i = 0; i < SegmentCount; i++)
			{
				double angle = 2 * Math.PI * i / SegmentCount;
				float x = Width / 2f + radius * (float)Math.Cos(angle) - dot / 2f;
				float y = Height / 2f + radius * (float)Math.Sin(angle) - dot / 2f;
				Color color = (i == mSegment) ? Color.DimGray : Color.LightGray;
				using (Brush brush = new SolidBrush(color))
				{
					e.Graphics.FillEllipse(brush, x, y, dot, dot);
				}
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				mTimer.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
