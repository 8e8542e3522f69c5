/*
 * Defines a menu entry for skins that can nest other entries, forming a tree through Items. The
 * constructor fills defaults so a new entry always starts with an empty Items list. Clone rebuilds
 * the tree recursively: it copies every scalar property onto a fresh entry, then clones each child
 * in turn into that entry's own list.
 */
using System;
using System.Collections.Generic;
using Microsoft.Win32;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using TORRILOR.Lobby;

namespace TORRILOR.Skinning
{
    /// <summary>
    /// These attributes make child elements written inside an entry in XAML go into Items.
    /// </summary>
    [DefaultProperty("Items")]
    [ContentProperty("Items")]
    public class SkinMenuItem : ICloneable
    {
        public SkinMenuItem()
        {
            Text = string.Empty;
            // Clone relies on this list existing, since it adds children to the new entry without
            // a null check.
            Items = new List<SkinMenuItem>();
            IconPosition = MenuIconPosition.Left;
            Feature = FeatureCode.None;
            License = null;
        }
        public string Name { get; set; }
        public string Text { get; set; }
        public string IconPath { get; set; }
        public Uri Link { get; set; }
        public MenuIconPosition IconPosition { get; set; }
        public string Metric { get; set; }
        public FeatureCode Feature { get; set; }
        public SkinLicense License { get; set; }
        public string ExcludeCountries { get; set; }
        public string AllowCountries { get; set; }
        public double Height { get; set; }
        public double Width { get; set; }
        public List<SkinMenuItem> Items { get; set; }

        public object Clone()
        {
            SkinMenuItem newSkinMenuItem = new SkinMenuItem { Name = Name, Text = Text, IconPath = IconPath, Link = Link, IconPosition = IconPosition, Metric = Metric, Feature = Feature, License = License, ExcludeCountries = ExcludeCountries, AllowCountries = AllowCountries, Height = Height, Width = Width };
            // Items has a public setter and may be null; in that case the copy keeps the empty
            // list from its constructor.
            if (Items != null && Items.Count > 0)
            {
                // Each child is cloned through its own Clone, so nested levels are copied to any
                // depth.
                Items.ForEach(skinMenuItem => newSkinMenuItem.Items.Add((SkinMenuItem)skinMenuItem.Clone()));
            }
            return newSkinMenuItem;
        }
    }
}
