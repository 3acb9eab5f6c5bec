/*
 * Holds one sort choice as a bindable object: a display title, a selected flag and an integer sort
 * code. Every setter hands its field to the base class's SetProperty rather than assigning it
 * directly.
 */
using System;using GarmeRia.UI.Common.ViewModels;
using Xamarin.Forms;namespace QuaviVio.Core.UI.ViewModels
{
	public class CommunityHomeSortOption : NotifyBase
    {
        private string _title;

        private bool _isSelected;

        private int _sortOption;

        public string Title
        {
            get => this._title;
            set => this.SetProperty(ref this._title, value);
        }

        public bool IsSelected
        {
            get => this._isSelected;
            set {
                this.SetProperty(ref this._isSelected, value);
            }
        }

        public int SortOption
        {
            get => this._sortOption;
            set => this.SetProperty(ref this._sortOption, value);
        }
    }}
