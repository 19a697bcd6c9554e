using System;
using System.Collections.Generic;
using System.Reactive;
using System.Reactive.Disposables;
using Newtonsoft.Json;

namespace DeepL.Utilities.Extensions;

public static class BoolExtensions {
    public static bool Not( this bool value ) {
        return !value;
    }
}

public static class CollectionExtensions {
    /// <summary>
    /// Adds the item unless an equal one is there already.
    /// </summary>
    /// <returns>whether the item was added</returns>
    public static bool AddDistinct <T>( this ICollection <T> collection, T item ) {
        if( collection.Contains( item ) ) return false;
        collection.Add( item );
        return true;
    }
}

public static class DisposableExtensions {
    public static T DisposeLaterBy <T>( this T disposable, CompositeDisposable compositeDisposable ) where T : IDisposable {
        compositeDisposable.Add( disposable );
        return disposable;
    }
}

public static class ObserverExtensions {
    public static void OnNextUnit( this IObserver <Unit> observer ) {
        observer.OnNext( Unit.Default );
    }
}

public static class ObjectExtensions {
    /// <summary>
    /// Runs the action on the value.
    /// </summary>
    /// <returns>whether the action changed the value's data</returns>
    public static bool Apply <T>( this T value, Action <T> action ) {
        var before = JsonConvert.SerializeObject( value );
        action( value );
        return before != JsonConvert.SerializeObject( value );
    }
}
