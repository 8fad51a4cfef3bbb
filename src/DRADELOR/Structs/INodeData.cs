namespace DRADELOR.Structs 
{
	/// <summary>
	/// Marker for anything stored as Data in an AVLTree or AVLHashTree node.
	/// </summary>
	public interface INodeData 
	{
	}
}
