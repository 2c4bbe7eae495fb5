/// <summary>
/// Contract for receivers that get an optional object on update and their source.
/// </summary>
public interface Observer {
	void update (object obj = null);
	void setObservable(Observable observable);
}
