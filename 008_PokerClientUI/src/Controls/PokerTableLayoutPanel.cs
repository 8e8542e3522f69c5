/*
 * Positions chip stacks and dealer buttons around a poker table for 2 to 10 seats. Once loaded, it
 * finds ten named chip containers, chip stacks and dealer buttons. For the current MaxSeats, it
 * then gives each used seat position a path offset for its chip container and a left or right side
 * for its dealer button and chip animation. Changing MaxSeats reapplies the layout, and calls made
 * before the panel is loaded and initialized are re-queued on the dispatcher until it is.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using CommonUI.Controls;
using TORRILOR.Util;

namespace PokerClient.UI.Controls
{
    public class PokerTableLayoutPanel : PathPanel
    {
        public PokerTableLayoutPanel()
        {
            // Ten slots each, indexed by seat position 0 to 9 and filled by SetupElements.
            m_ChipStackContainer = new FrameworkElement[10];
            m_ChipStack = new FrameworkElement[10];
            m_DealerButton = new FrameworkElement[10];

            Loaded += new RoutedEventHandler(PokerTableLayoutPanel_Loaded);
        }

        /// <summary>
        /// Element lookup has to come before the layout, which reads the three arrays.
        /// </summary>
        void PokerTableLayoutPanel_Loaded(object sender, RoutedEventArgs e)
        {
            SetupElements();
            SetupLayout();
        }

        #region Properties

        /// <summary>
        /// The default of 0 matches no layout case, so nothing is arranged until a seat count from
        /// 2 to 10 is set.
        /// </summary>
        public static readonly DependencyProperty MaxSeatsProperty = DependencyProperty.Register("MaxSeats", typeof(int), typeof(PokerTableLayoutPanel),
            new FrameworkPropertyMetadata(OnMaxSeatsChanged) { DefaultValue = 0 }
        );

        public int MaxSeats
        {
            get { return (int)GetValue(MaxSeatsProperty); }
            set { SetValue(MaxSeatsProperty, value); }
        }

        /// <summary>
        /// Fires on each change of value, even before the panel is loaded; SetupLayout then defers
        /// itself.
        /// </summary>
        static void OnMaxSeatsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((PokerTableLayoutPanel)d).SetupLayout();
        }
        
        #endregion

        #region ISupportInitialize

        public override void EndInit()
        {
            base.EndInit();
        }

        #endregion

        #region Layout Implementation

        private FrameworkElement[] m_ChipStackContainer;
        private FrameworkElement[] m_ChipStack;
        private FrameworkElement[] m_DealerButton;

        /// <summary>
        /// Looks up the named elements in the panel's name scope, and a missing name stores null.
        /// Every index used by the current MaxSeats needs all three elements, since
        /// DockPanel.SetDock throws on a null element.
        /// </summary>
        private void SetupElements()
        {
            m_ChipStackContainer[0] = FindName("ChipBtnPos_0") as FrameworkElement;
            m_ChipStackContainer[1] = FindName("ChipBtnPos_1") as FrameworkElement;
            m_ChipStackContainer[2] = FindName("ChipBtnPos_2") as FrameworkElement;
            m_ChipStackContainer[3] = FindName("ChipBtnPos_3") as FrameworkElement;
            m_ChipStackContainer[4] = FindName("ChipBtnPos_4") as FrameworkElement;
            m_ChipStackContainer[5] = FindName("ChipBtnPos_5") as FrameworkElement;
            m_ChipStackContainer[6] = FindName("ChipBtnPos_6") as FrameworkElement;
            m_ChipStackContainer[7] = FindName("ChipBtnPos_7") as FrameworkElement;
            m_ChipStackContainer[8] = FindName("ChipBtnPos_8") as FrameworkElement;
            m_ChipStackContainer[9] = FindName("ChipBtnPos_9") as FrameworkElement;

            m_ChipStack[0] = FindName("PART_ChipStack_0") as FrameworkElement;
            m_ChipStack[1] = FindName("PART_ChipStack_1") as FrameworkElement;
            m_ChipStack[2] = FindName("PART_ChipStack_2") as FrameworkElement;
            m_ChipStack[3] = FindName("PART_ChipStack_3") as FrameworkElement;
            m_ChipStack[4] = FindName("PART_ChipStack_4") as FrameworkElement;
            m_ChipStack[5] = FindName("PART_ChipStack_5") as FrameworkElement;
            m_ChipStack[6] = FindName("PART_ChipStack_6") as FrameworkElement;
            m_ChipStack[7] = FindName("PART_ChipStack_7") as FrameworkElement;
            m_ChipStack[8] = FindName("PART_ChipStack_8") as FrameworkElement;
            m_ChipStack[9] = FindName("PART_ChipStack_9") as FrameworkElement;

            m_DealerButton[0] = FindName("PART_DealerPos_0") as FrameworkElement;
            m_DealerButton[1] = FindName("PART_DealerPos_1") as FrameworkElement;
            m_DealerButton[2] = FindName("PART_DealerPos_2") as FrameworkElement;
            m_DealerButton[3] = FindName("PART_DealerPos_3") as FrameworkElement;
            m_DealerButton[4] = FindName("PART_DealerPos_4") as FrameworkElement;
            m_DealerButton[5] = FindName("PART_DealerPos_5") as FrameworkElement;
            m_DealerButton[6] = FindName("PART_DealerPos_6") as FrameworkElement;
            m_DealerButton[7] = FindName("PART_DealerPos_7") as FrameworkElement;
            m_DealerButton[8] = FindName("PART_DealerPos_8") as FrameworkElement;
            m_DealerButton[9] = FindName("PART_DealerPos_9") as FrameworkElement;
        }

        /// <summary>
        /// Applies one seat position. It passes offset to SetPathOffset for the chip container,
        /// bottom-aligns the dealer button and docks it Left or Right, and sets the chip stack's
        /// animation point to the matching bottom corner. Example: (1, false, 25) gives container 1
        /// offset 25, dealer button 1 docked Right, and chip stack 1 BottomRight.
        /// </summary>
        private void SetAlignmentAndOffset(int index, bool left, int offset)
        {
            
            SetPathOffset(m_ChipStackContainer[index], offset);
            if (left)
            {
                DockPanel.SetDock(m_DealerButton[index], Dock.Left);
                m_DealerButton[index].VerticalAlignment = VerticalAlignment.Bottom;
                TableCtrl.SetAnimationPoint(m_ChipStack[index], AnimationPoint.BottomLeft);
            }
            else
            {
                DockPanel.SetDock(m_DealerButton[index], Dock.Right);
                m_DealerButton[index].VerticalAlignment = VerticalAlignment.Bottom;
                TableCtrl.SetAnimationPoint(m_ChipStack[index], AnimationPoint.BottomRight);
            } 
        }

        private void SetupLayout()
        {
            // The element arrays are filled only in the Loaded handler. Until the panel is loaded
            // and initialized, the call re-posts itself at Background priority and repeats until
            // both flags are true.
            if (!IsLoaded || !IsInitialized) //Element is not ready
            {
                Dispatcher.BeginInvoke(new TORRILOR.Util.Action(() =>
                {
                    SetupLayout();
                }), System.Windows.Threading.DispatcherPriority.Background);
                return;
            }


            // Only the positions listed for a seat count are touched; the others keep whatever an
            // earlier seat count set. Any value outside 2 to 10 changes nothing.
            switch (MaxSeats)
            {
                // Ten seats use every position: 0 to 3 and 5 put the dealer button on the right,
                // and 4 and 6 to 9 put it on the left.
                case 10:
                    SetAlignmentAndOffset(0, false, 40);
                    SetAlignmentAndOffset(1, false, 40);
                    SetAlignmentAndOffset(2, false, 0);
                    SetAlignmentAndOffset(3, false, -50);
                    SetAlignmentAndOffset(4, true, 35);
                    SetAlignmentAndOffset(5, false, -35);
                    SetAlignmentAndOffset(6, true, 50);
                    SetAlignmentAndOffset(7, true, 0);
                    SetAlignmentAndOffset(8, true, -40);
                    SetAlignmentAndOffset(9, true, -40);
                    break;

                // Nine seats use every position except 5.
                case 9:
                    SetAlignmentAndOffset(0, false, 40);
                    SetAlignmentAndOffset(1, false, 25);
                    SetAlignmentAndOffset(2, false, -15);
                    SetAlignmentAndOffset(3, false, -50);
                    SetAlignmentAndOffset(4, true, 35);
                    SetAlignmentAndOffset(6, true, 50);
                    SetAlignmentAndOffset(7, true, 15);
                    SetAlignmentAndOffset(8, true, -25);
                    SetAlignmentAndOffset(9, true, -40);
                    break;

                // Eight seats leave out positions 4 and 5.
                case 8:
                    SetAlignmentAndOffset(0, false, 40);
                    SetAlignmentAndOffset(1, false, 15);
                    SetAlignmentAndOffset(2, false, -45);
                    SetAlignmentAndOffset(3, false, -50);
                    SetAlignmentAndOffset(6, true, 50);
                    SetAlignmentAndOffset(7, true, 45);
                    SetAlignmentAndOffset(8, true, -15);
                    SetAlignmentAndOffset(9, true, -40);
                    break;

                // Seven seats use 0, 2, 3, 5, 6, 8 and 9; here position 5 docks left.
                case 7:
                    SetAlignmentAndOffset(0, false, 40);
                    SetAlignmentAndOffset(2, false, 20);
                    SetAlignmentAndOffset(3, false, -50);
                    SetAlignmentAndOffset(5, true, 40);
                    SetAlignmentAndOffset(6, true, 50);
                    SetAlignmentAndOffset(8, true, -20);
                    SetAlignmentAndOffset(9, true, -40);
                    break;

                // Six seats use 0 to 2 on the right and 7 to 9 on the left.
                case 6:
                    SetAlignmentAndOffset(0, false, 30);
                    SetAlignmentAndOffset(1, false, 0);
                    SetAlignmentAndOffset(2, false, -55);
                    SetAlignmentAndOffset(7, true, 55);
                    SetAlignmentAndOffset(8, true, 0);
                    SetAlignmentAndOffset(9, true, -30);
                    break;

                // Five seats use the even positions 0 to 8.
                case 5:
                    SetAlignmentAndOffset(0, false, 0);
                    SetAlignmentAndOffset(2, false, -50);
                    SetAlignmentAndOffset(4, true, 20);
                    SetAlignmentAndOffset(6, true, 50);
                    SetAlignmentAndOffset(8, true, 0);
                    break;

                // Four seats use 1 and 2 on the right, and 7 and 8 on the left.
                case 4:
                    SetAlignmentAndOffset(1, false, -30);
                    SetAlignmentAndOffset(2, false, -50);
                    SetAlignmentAndOffset(7, true, 50);
                    SetAlignmentAndOffset(8, true, 30);
                    break;

                // Three seats use 1 on the right, and 4 and 8 on the left.
                case 3:
                    SetAlignmentAndOffset(1, false, 0);
                    SetAlignmentAndOffset(4, true, 40);
                    SetAlignmentAndOffset(8, true, 0);
                    break;

                // Two seats use 2 on the right and 7 on the left, both with no offset.
                case 2:
                    SetAlignmentAndOffset(2, false, 0);
                    SetAlignmentAndOffset(7, true, 0);
                    break;
            }
        }

        #endregion
    }
}
