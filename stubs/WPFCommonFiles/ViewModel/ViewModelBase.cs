// Stand-in for the maker's WPFCommonViewModel.ViewModel.ViewModelBase: a bindable base with the calls the panel makes.
using System.Runtime.CompilerServices;
using Prism.Mvvm;

namespace WPFCommonViewModel.ViewModel
{
    public abstract class ViewModelBase : BindableBase
    {
        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            RaisePropertyChanged(propertyName);
        }
    }
}
