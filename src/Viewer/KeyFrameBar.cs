using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace Viewer
{
	/// <summary>
	/// Summary description for KeyFrameBar.
	/// </summary>
	public class KeyFrameBar : Control
	{
		private int edgePadding;

		private int numFrames;
		private int currentFrame;
		private bool draggingSlider;
		private System.Drawing.Point draggingOffset;
		private ArrayList callbackList;
		// context menu support
		private int contextFrame;

		public event System.EventHandler OnFrameChanged;
		public KeyFrameBar()
		{
			InitializeControl();
			
			// Stop flickering
			this.SetStyle(ControlStyles.UserPaint, true);
			this.SetStyle(ControlStyles.DoubleBuffer, true);

			draggingSlider = false;
			callbackList = new ArrayList();
		}
		public void InitializeControl()
		{
			numFrames = 0;
			currentFrame = 0;
			edgePadding = 30;
			Paint += new PaintEventHandler(PaintHandler);
			MouseDown += new MouseEventHandler(MouseDownHandler);
			MouseUp += new MouseEventHandler(MouseUpHandler);
			MouseMove += new MouseEventHandler(MouseMoveHandler);
		}

		// Feature: dragging the slider to the index
		public void MouseDownHandler(System.Object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Masks the button flags so a left press counts even if other buttons are held.
			if ( (e.Button & System.Windows.Forms.MouseButtons.Left) == System.Windows.Forms.MouseButtons.Left)
			{
				System.Drawing.RectangleF bounds = GetSliderRect();
				if (e.X >= bounds.Left && e.Y >= bounds.Top && e.X <= bounds.Right && e.Y <= bounds.Bottom)
				{
					// we are within the slider region, capture and wait for movement
					draggingSlider = true;
					this.Capture = true;
					// Stores the distance from the mouse to the slider's centre so the drag keeps
					// the grab point; adding it back in MouseMoveHandler yields the centre X that
					// maps to a frame.
					draggingOffset.X = (int)(bounds.Width * 0.5f + bounds.X - e.X);
					draggingOffset.Y = (int)(bounds.Y - e.Y);
				}
			}

		}
		public void MouseUpHandler(System.Object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// we leave the slider, cease capturing
			draggingSlider = false;
			// Ends any drag and releases capture on any button release.
			this.Capture = false;
		}
		public void MouseMoveHandler(System.Object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (draggingSlider == true)
			{
				System.Drawing.Rectangle clientRectangle = this.ClientRectangle;
				// adjust the slider position according to the drag amount
				int sliderX = this.draggingOffset.X + e.X;
				// Maps the slider centre back to a frame over the padded inner width, inverting
				// GetClientXFromFrame; integer division truncates toward zero. With width 460,
				// padding 30 and 101 frames, sliderX 230 gives 200*100/400 = 50. The CurrentFrame
				// setter clamps out-of-range results and raises the change event if the frame moved.
				this.CurrentFrame = (sliderX - edgePadding) * (numFrames - 1) / (clientRectangle.Width - (edgePadding << 1));
			}
		}

		/// <summary>
		/// Paint the ticks, the slider and the callback markers
		/// </summary>
		public void PaintHandler(System.Object sender, System.Windows.Forms.PaintEventArgs e)
		{
			// only draw if we have a range of frames
			if (this.numFrames > 0)
			{
			
				// adjust the labelled tick increment so labels are at least 40 pixels apart
				int	draw_incr = 1;
				int incrCount = 0;

				// initialize the string format
				StringFormat format = new StringFormat();
				format.Alignment = StringAlignment.Center;

				// initialize the string format
				StringFormat formatSlider = new StringFormat();
				formatSlider.Alignment = StringAlignment.Center;
				formatSlider.LineAlignment = StringAlignment.Center;

				System.Drawing.Brush callbackBrush = new System.Drawing.SolidBrush(Color.Crimson);
				System.Drawing.Brush textBrush = new System.Drawing.SolidBrush(Color.Black);

				// get the client rectangle
				System.Drawing.Rectangle clientRectangle = this.ClientRectangle;

				// compute the inner rectangle
				System.Drawing.Rectangle innerRectangle = new System.Drawing.Rectangle();
				innerRectangle.X = clientRectangle.X + this.edgePadding;
				innerRectangle.Y = clientRectangle.Height / 2 + clientRectangle.Y;
				innerRectangle.Width = clientRectangle.Width - (this.edgePadding << 1);
				innerRectangle.Height = clientRectangle.Height / 2;

				// create our drawing pen and color
				System.Drawing.Pen drawingPen = new System.Drawing.Pen(Color.DarkGray, 1);
				System.Drawing.Brush drawingBrush = new System.Drawing.SolidBrush(Color.LightSteelBlue);

				// how wide is each frame, incrementing by a large amount will work proportionally
				double frameWidth = (double)innerRectangle.Width / (double)(numFrames - 1);
				// Grows the labelled step until labels sit at least 40 pixels apart, giving steps
				// 1, 5, 10, 50, 100, 500. With 400 inner pixels and 101 frames each frame is 4
				// pixels, so the step ends at 10 (40 pixels).
				while (frameWidth * draw_incr < 40)
				{
					// alternate multiplying by five and by two
					if (incrCount % 2 == 0) 
					{
						draw_incr *= 5;
					}
					else
					{
						draw_incr = draw_incr << 1;
					}
					incrCount++;
				}

				// compute the slider position and draw the slider rectangle
				int sliderX = GetClientXFromFrame(currentFrame);
				int sliderWidth = 8;
				int sliderHeight = innerRectangle.Height;
				e.Graphics.FillRectangle(drawingBrush, sliderX - sliderWidth / 2, innerRectangle.Top, sliderWidth, sliderHeight);
				e.Graphics.DrawRectangle(drawingPen, sliderX - sliderWidth / 2, innerRectangle.Top, sliderWidth, sliderHeight);

				// get the slider label rectangle
				RectangleF sliderRectangle = GetSliderRect();

				// draw frame count with a string instead of a one-by-one list 
				String numberText = String.Format("{0}/{1}", currentFrame, numFrames - 1);
				e.Graphics.DrawRectangle(drawingPen, sliderRectangle.X, sliderRectangle.Y, sliderRectangle.Width, sliderRectangle.Height);
				e.Graphics.DrawString(numberText, this.Font, textBrush, sliderRectangle, formatSlider);

				// compute the minor and major tick lists
				// minor ticks are smaller, major are larger
				int lineHeight;
				int i;

				// Minor ticks fall at a tenth of the labelled step, at least one frame; step 10
				// gives a tick every frame and step 50 a tick every 5 frames.
				int tickIncrease = (int)Math.Ceiling(draw_incr * 0.1);
				// One tick for each multiple of tickIncrease from 0 up to and including the last frame.
				for(i = 0; i <= (numFrames - 1) / tickIncrease; i++)
				{
					int tickFrame = i * tickIncrease;

					// Get the tick position
					int xPos = GetClientXFromFrame(tickFrame);

					lineHeight = innerRectangle.Height;
					// Only multiples of the labelled step get full height ticks and a number; the
					// rest are half height.
					if (tickFrame % draw_incr != 0)
						lineHeight = lineHeight / 2;

					Point point1 = new Point(xPos, innerRectangle.Top);
					Point point2 = new Point(xPos, innerRectangle.Top + lineHeight);
					// and draw the line
					e.Graphics.DrawLine(drawingPen, point1, point2);

					// and the text if appropriate
					if (tickFrame % draw_incr == 0)
					{
						e.Graphics.DrawString (tickFrame.ToString(), this.Font, textBrush, xPos, innerRectangle.Height/2 + innerRectangle.Top, format);
					}

				}
				e.Graphics.DrawLine(drawingPen, this.GetClientXFromFrame(0), innerRectangle.Top, this.GetClientXFromFrame(numFrames -1), innerRectangle.Top);
				// now the callback list
				IEnumerator callbackListEnumerator = callbackList.GetEnumerator();
				
				// iterate through the array and draw a block for every callback frame
				while (callbackListEnumerator.MoveNext()) 
				{
					int frame = (int)callbackListEnumerator.Current;
					int xPos = GetClientXFromFrame(frame);

					// draw the rectangle
					e.Graphics.FillRectangle(callbackBrush, xPos - sliderWidth / 2, innerRectangle.Top, sliderWidth, innerRectangle.Height/2);
					e.Graphics.DrawRectangle(drawingPen, xPos - sliderWidth / 2, innerRectangle.Top, sliderWidth, innerRectangle.Height/2);
				}
				format.Dispose();
				formatSlider.Dispose();
				callbackBrush.Dispose();
				textBrush.Dispose();
				drawingPen.Dispose();
				drawingBrush.Dispose();
			}
		}

		/// <summary>
		/// The label box is twice the padding wide, centred on the current frame's X across the top
		/// half of the control; the padding leaves room for it at both ends.
		/// </summary>
		protected RectangleF GetSliderRect ()
		{
			System.Drawing.Rectangle clientRectangle = this.ClientRectangle;

			// the slider rectangle, and some info
			System.Drawing.RectangleF sliderRectangle = new System.Drawing.RectangleF();

			// compute the x offset
			int sliderX = GetClientXFromFrame(currentFrame);

			// compute the rectangle
			sliderRectangle.X = sliderX - this.edgePadding;
			sliderRectangle.Y = clientRectangle.Top;
			sliderRectangle.Width = this.edgePadding << 1;
			sliderRectangle.Height = clientRectangle.Height / 2;

			return sliderRectangle;

		}

		// Accessor methods

		/// <summary>
		/// Gets or sets the number of frames
		/// </summary>
		public int NumFrames
		{
			get
			{return numFrames;}
			set
			{
				// set the frames and reset the frame count
				numFrames = value;
				// Resets to frame 0, but the setter only raises OnFrameChanged when the frame
				// actually differs from the current one.
				CurrentFrame = 0;
				Invalidate();
			}
		}

		/// <summary>
		/// Gets or sets the current frame
		/// </summary>
		public int CurrentFrame
		{
			get
			{return currentFrame;}
			set
			{
				// trigger events if we have changed the frame, once clamped
				if (Math.Max(Math.Min(value, numFrames - 1), 0) != currentFrame)
				{
					currentFrame = value;
					// clamp the value
					if (currentFrame >= numFrames)
					{
						currentFrame = numFrames - 1;
					}
					if (currentFrame < 0)
					{
						currentFrame = 0;
					}

					// invalidate so the scroll bar moves
					Invalidate();
					// Raised with null event arguments; handlers should read CurrentFrame instead.
					this.raise_OnFrameChanged (this, null);
				}

			}
		}

		protected void raise_OnFrameChanged (object sender, System.EventArgs e)
		{
			// Copies the delegate into a local so a handler detaching between the null check and
			// the call cannot cause a null call.
			System.EventHandler handler = OnFrameChanged;
			if (handler != null)
			{
				handler(sender, e);
			}
		}

		// Callback Support

		public void AddCallback (int frame)
		{
			// Duplicates are kept and drawn again in the same place; Remove deletes only the first
			// match. Frames are boxed ints read back by cast in PaintHandler.
			this.callbackList.Add(frame);
			Invalidate();
		}
		public void RemoveCallback (int frame)
		{
			this.callbackList.Remove(frame);
			Invalidate();
		}
		public void RemoveAllCallbacks ()
		{
			this.callbackList.Clear();
			Invalidate();
		}
		// Private helper functions, used by both the interface and implementation
		private int GetFrameFromClientX (int x)
		{
			// get the client rectangle
			System.Drawing.Rectangle clientRectangle = this.ClientRectangle;
			
			// compute the frame from the x position
			return ( x - this.edgePadding) * (this.numFrames - 1) / (clientRectangle.Width - (this.edgePadding << 1));
		}
		private int GetClientXFromFrame (int frame)
		{
			// get the client rectangle
			System.Drawing.Rectangle clientRectangle = this.ClientRectangle;

			// compute the x offset
			return (clientRectangle.Width - (this.edgePadding << 1)) * frame / Math.Max(this.numFrames - 1, 1) + clientRectangle.Left + this.edgePadding;
		}

	}
}
