/*
 * Picker contract: shows a titled picker writing to a path and reporting to named listener
 * methods.
 */
namespace Kakera
{
	internal interface IPicker
	{
		void Show(string title, string outputFilePath, int maxSize);
		void SetListener(string listenerGameObject, string onCompleteMethod, string onFailureMethod);
	}
}
