/*
 * Shows one localized tip at a time for the player stats window and lets the user move back and
 * forth through the tips, wrapping at both ends. On load it reads the last tip index from the
 * general game options, and also the "don't show" setting when the dialog opened automatically. It
 * then splits the translated tip list, advances one tip and publishes it through DidYouKnowText
 * for binding. On unload it writes the index back, and saves the checkbox state only for automatic
 * openings.
 */
#region U S A G E S
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using PokerClient.UI.Windows;
using CommonUI.Dialogs.Content;
using TORRILOR.Game.Common;
using TORRILOR.Service;
using TORRILOR.Util;
using System.Windows.Threading;
using CommonUI.Util;
#endregion


#region CLASS
namespace PokerClient.UI.Dialogs.Content
{
    public partial class DidYouKnowContent : DialogContentBase, System.ComponentModel.INotifyPropertyChanged
    {
        #region P U B L I C    C L A S S   M E M B E R
        /// <summary>
        /// Marker between tips in the translated list; empty pieces are dropped.
        /// </summary>
        private const string TIP_SPLIT = "[TIP]"; 

        /// <summary>
        /// When true, the "don't show" checkbox is hidden and its setting is neither read nor
        /// saved.
        /// </summary>
        public bool UserInitiated
        {
            get;
            set;
        }

        public PlayerStatsWindow Owner
        {
            get;
            set;
        }

        /// <summary>
        /// Index of the tip on screen; ShowTipText keeps it in range whenever the list has tips.
        /// </summary>
        private int m_LastLine;

        public string DidYouKnowText 
        {
            get { return m_DidYouKnowText; }
            // Raises PropertyChanged so the bound tipsText control shows the new tip.
            set { m_DidYouKnowText = value; OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs("DidYouKnowText")); }
        }
        private System.Collections.Generic.List<string> DidYouKnowTextList = new System.Collections.Generic.List<string>();
        private string m_DidYouKnowText;

        #endregion
        public DidYouKnowContent()
        {
            this.DialogClosed += OnDialogClosed;
            InitializeComponent();
        }

        public override bool AllowMultipleInstances
        {
            get
            {
                return false;
            }
        }

        private void OnDialogClosed(object sender, EventArgs e)
        {
            // Returns focus to the owner window at background priority, once the dialog has
            // finished closing.
            DispatcherHelper.BeginInvoke(this.Owner.Dispatcher,
            new TORRILOR.Util.UIAction(() => { this.Owner.Focus(); }),
                                            System.Windows.Threading.DispatcherPriority.Background);
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        public void OnPropertyChanged(System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, e);
        }

        #region Event Handlers

        private void DialogContentBase_Loaded(object sender, RoutedEventArgs e)
        {
            if (this.UserInitiated)
            {
                this.dontShowAnymore.Visibility = System.Windows.Visibility.Collapsed;
            }
            else
            {
                dontShowAnymore.IsChecked = ServiceLocator.Get<GameOptionsManager>().Default.General.PlayerStatDonShowTipsDlg;
            }
            m_LastLine = ServiceLocator.Get<GameOptionsManager>().Default.General.PlayerStatsLastTipLine;

            LoadTips();
            tipsText.DataContext = this;
            // Moves one past the tip saved last time, so each opening shows a different tip; for
            // example, a saved 3 with four tips becomes 4 and wraps to 0.
            m_LastLine++;
            ShowTipText();
        }

        private void DialogContentBase_Unloaded(object sender, RoutedEventArgs e)
        {
            
            ServiceLocator.Get<GameOptionsManager>().Default.General.PlayerStatsLastTipLine = m_LastLine;
            if (!this.UserInitiated)
            {
                ServiceLocator.Get<GameOptionsManager>().Default.General.PlayerStatDonShowTipsDlg = dontShowAnymore.IsChecked.Value;                
            }
        }


        private void LoadTips()
        {
            string tiplist = new TORRILOR.Localization.TranslatedText(TORRILOR.Localization.TranslationId.DidYouKnowTipList).ToString();
            string[] szSeparator = { TIP_SPLIT };
            // "[TIP]A[TIP]B" yields A and B, and any text before the first marker becomes a tip as
            // well.
            string[] tipsLst = tiplist.Split(szSeparator, StringSplitOptions.RemoveEmptyEntries);
            DidYouKnowTextList.AddRange(tipsLst);                
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Any sender other than prevButton moves forward.
            if (sender == prevButton)
                ShowPrev();
            else
                ShowNext();
        }

        private void ShowPrev()
        {
            m_LastLine--;
            ShowTipText();
        }

        private void ShowNext()
        {
            m_LastLine++;
            ShowTipText();
        }

        private void ShowTipText()
        {
            // With no tips, the index is left unwrapped and nothing is shown.
            if (DidYouKnowTextList.Count == 0)
                return;

            // Past the end wraps to the first tip, and below zero wraps to the last.
            if (m_LastLine >= DidYouKnowTextList.Count)
                m_LastLine = 0;
            else if (m_LastLine < 0)
                m_LastLine = DidYouKnowTextList.Count -1;

            DidYouKnowText = DidYouKnowTextList[m_LastLine];

        }
        #endregion
    }
}
#endregion
