/*
 * Keeps a list of observers to push values to, and completes and drops them all on Stop. Each
 * subscriber gets an Unsubscriber that removes it from that same shared list.
 */
namespace Configurator.Base
{
    public abstract class ObservableService<T> : IObservable<T>
    {
        private readonly List<IObserver<T>> _observers;

        protected ObservableService()
        {
            _observers = new List<IObserver<T>>();
        }

        public IDisposable Subscribe(IObserver<T> observer)
        {
            // Subscribing the same observer twice registers it once, yet either returned
            // Unsubscriber can remove it.
            if (!_observers.Contains(observer)) {
                _observers.Add(observer);
            }
            return new Unsubscriber<T>(_observers, observer);
        }

        public void Send(T data)
        {
            // A copy is walked, so an observer may unsubscribe inside OnNext.
            foreach (var observer in _observers.ToArray()) {
                observer.OnNext(data);
            }
        }

        public void Stop()
        {
            foreach (var observer in _observers.ToArray()) {
                observer.OnCompleted();
            }
            // Cleared only after every observer was completed, so later Send calls reach nobody
            // until someone subscribes again.
            _observers.Clear();
        }
    }

    internal class Unsubscriber<T> : IDisposable
    {
        private List<IObserver<T>> _observers;
        private IObserver<T> _observer;

        internal Unsubscriber(List<IObserver<T>> observers, IObserver<T> observer)
        {
            _observers = observers;
            _observer = observer;
        }

        public void Dispose()
        {
            if (_observers.Contains(_observer)) {
                _observers.Remove(_observer);
            }
        }
    }
}
