// Stand-in for Telerik's Com.Telerik.Widget.Calendar.Decorations: the cell decorators of RadCalendarView (phone stand-in).
namespace Com.Telerik.Widget.Calendar.Decorations
{
    public abstract class Decorator : Java.Lang.Object
    {
        protected Decorator(RadCalendarView owner)
        {
            Owner = owner;
        }

        public RadCalendarView Owner { get; }
        public int Color { get; set; }
        public float StrokeWidth { get; set; }
    }

    public abstract class CellDecorator : Decorator
    {
        protected CellDecorator(RadCalendarView owner) : base(owner)
        {
        }
    }

    /// <summary>Marks the decorated cells with a circle, filled or (Stroked) outlined.</summary>
    public class CircularCellDecorator : CellDecorator
    {
        public CircularCellDecorator(RadCalendarView owner) : base(owner)
        {
        }

        public bool Stroked { get; set; } = true;
    }
}
