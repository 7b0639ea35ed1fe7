/*
 * Declares an empty class; its constructor does nothing and holds no state.
 */
using System.Windows.Controls;

using System.Windows;

namespace BubbleBreakers
{
    public class CreateBubble
    {
        public CreateBubble()
        {
            
        }
    }
}
