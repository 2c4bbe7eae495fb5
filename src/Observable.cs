/// <summary>
/// Contract for an object that keeps observers and notifies them of changes.
/// </summary>
public interface Observable
{
	void attach(Observer observer);
	void dettach(Observer observer);
	void notify();
}
