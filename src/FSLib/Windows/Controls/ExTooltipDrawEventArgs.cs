/*
 * Carries the data for drawing one extended tooltip: the owning window and device context handles,
 * the drawing bounds and position, and the caption and title text. It has no behaviour of its own;
 * each public property reads and writes one internal field, so code in the same assembly can also
 * fill the fields directly without going through the properties.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace FSLib.Windows.Controls
{
    public class ExTooltipDrawEventArgs
    {
        /// <summary>
        /// Both handles start as IntPtr.Zero, so a zero value means the handle has not been filled
        /// in.
        /// </summary>
        internal IntPtr _pParentWnd = IntPtr.Zero;
        internal Rectangle _oBounds;
        internal IntPtr _pHdc = IntPtr.Zero;
        /// <summary>
        /// Caption and title start as empty strings rather than null, but the setters accept any
        /// value, including null.
        /// </summary>
        internal String _sCaption = String.Empty;
        internal String _sTitle = String.Empty;
        internal Point _oPosition;

        public Rectangle Bounds
        {
            get
            {
                return _oBounds;
            }
            set
            {
                _oBounds = value;
            }
        }

        public Point Position
        {
            get
            {
                return _oPosition;
            }
            set
            {
                _oPosition = value;
            }
        }

        public IntPtr ParentWnd
        {
            get
            {
                return _pParentWnd;
            }
            set
            {
                _pParentWnd = value;
            }
        }

        public IntPtr Hdc
        {
            get
            {
                return _pHdc;
            }
            set
            {
                _pHdc = value;
            }
        }

        public String Caption
        {
            get
            {
                return _sCaption;
            }

            set
            {
                _sCaption = value;
            }
        }

        public String Title
        {
            get
            {
                return _sTitle;
            }

            set
            {
                _sTitle = value;
            }
        }

        /// <summary>
        /// The constructor leaves every field at its declared default; callers fill the fields
        /// afterwards.
        /// </summary>
        public ExTooltipDrawEventArgs()
            : base()
        {
        }
    }
}
