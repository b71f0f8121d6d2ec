// Stand-in for GMap.NET's ObservableCollectionThreadSafe (a map library that can't be had
// here). Every caller works on the UI thread, so a plain observable collection does.
using System.Collections.ObjectModel;

namespace GMap.NET.ObjectModel
{
    public class ObservableCollectionThreadSafe<T> : ObservableCollection<T>
    {
    }
}
