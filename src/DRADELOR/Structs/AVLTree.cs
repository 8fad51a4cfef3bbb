/*
 * Keeps entries ordered by a float key in a self-balancing AVL tree that holds at most one node
 * per key. Adding an existing key returns the node already there and leaves its data untouched.
 * Add and RemoveNode change the tree, then call Balans from the lowest affected node up to the
 * root to restore heights and rotate where needed, reassigning first whenever the root changes. It
 * shares AVLNode with the hashed tree but does not use the N chain link.
 */
using UnityEngine;

//sorted binary tree without collision lists: a key that already exists is not added again
namespace DRADELOR.Structs 
{
	public class AVLTree
	{
		private AVLNode first;

		public AVLTree()
		{
			first = null;
		}

	    /// <summary>
	    /// Refreshes each node on the path to the root and rotates any node whose child heights
	    /// differ by more than one; the walk then resumes above the new subtree root. For example,
	    /// inserting 3, 1, 2 leaves node 3 with Lh 2 and Rh 0 and its left child leaning right, so
	    /// the left-right case lifts 2 to the root.
	    /// </summary>
	    private void Balans (AVLNode Node) 
		{
	        AVLNode A;
	        AVLNode B;
	        AVLNode C;
	        
	        while (Node != null) 
			{
	            Node.Refresh();
	    
	            if ( Mathf.Abs(Node.Lh - Node.Rh) <= 1) 
					Node = Node.P;
	            else if (Node.Rh > Node.Lh) 
				{
	                if( Node.R.Lh > Node.R.Rh )
					{
	                    // right-left case: double rotation around the inner grandchild
	                    A = Node;
	                    B = A.R;
	                    C = B.L;
	                    
	                    // The lifted node takes A's place in A's parent, found by comparing
	                    // references, or becomes the root when A.P is null.
	                    C.P = A.P;
	                    if( C.P != null )
						{
	                        if( C.P.R == A )
	                            C.P.R = C;
	                        else
	                            C.P.L = C;
	                    }
	                    
	                    A.P = C;
	                    B.P = C;
	                    
	                    A.R = C.L;
	                    if( A.R != null )
	                        A.R.P = A;
	                    C.L = A;
	                    
	                    B.L = C.R;
	                    if( B.L != null )
	                        B.L.P = B;
	                    C.R = B;
	                    
	                    // Order matters: A and B sit under C now, so C is refreshed from their
	                    // updated heights.
	                    A.Refresh();
	                    B.Refresh();
	                    C.Refresh();
	                    
	                    if( first == A )
	                        first = C;
	                    
	                    Node = C.P;
	                }
	                else
					{
	                    // right-right case: single left rotation
	                    A = Node;
	                    B = A.R;
	                    
	                    B.P = A.P;
	                    if( B.P != null )
						{
	                        if( B.P.R == A )
	                            B.P.R = B;
	                        else
	                            B.P.L = B;
	                    }
	                    
	                    A.P = B;
	                    A.R = B.L;
	                    if( A.R != null )
	                        A.R.P = A;
	                    B.L = A;
	                    
	                    A.Refresh();
	                    B.Refresh();
	                    
	                    if( first == A )
	                        first = B;
	                    
	                    Node = B.P;
	                }
	            }
	            else if( Node.L.Rh > Node.L.Lh )
			    {
	                // left-right case: double rotation around the inner grandchild
	                A = Node;
	                B = A.L;
	                C = B.R;
	                
	                C.P = A.P;
	                if( C.P != null )
					{
	                    if( C.P.R == A )
	                        C.P.R = C;
	                    else
	                        C.P.L = C;
	                }
	                
	                A.P = C;
	                B.P = C;
	                
	                A.L = C.R;
	                if( A.L != null )
	                    A.L.P = A;
	                C.R = A;
	                
	                B.R = C.L;
	                if( B.R != null )
	                    B.R.P = B;
	                C.L = B;
	                
	                A.Refresh();
	                B.Refresh();
	                C.Refresh();
	                
	                if( first == A )
	                    first = C;
	                
	                Node = C.P;
	            }
	            else 
				{
	                // left-left case: single right rotation
	                A = Node;
	                B = A.L;
	                
	                B.P = A.P;
	                if( B.P != null )
					{
	                    if( B.P.R == A )
	                        B.P.R = B;
	                    else
	                        B.P.L = B;
	                }
	                
	                A.P = B;
	                A.L = B.R;
	                if( A.L != null )
	                    A.L.P = A;
	                B.R = A;
	                
	                A.Refresh();
	                B.Refresh();
	                
	                if( first == A )
	                    first = B;
	                
	                Node = B.P;
	            }
	        }
	    }

		/// <summary>
		/// Orders by key only; the Data argument takes no part. The sign of A.Key minus Key picks
		/// the direction, positive meaning go left.
		/// </summary>
		private float CompareEx (AVLNode A, INodeData Data, float Key) 
		{
			return A.Key - Key;
		}

		private float Compare (AVLNode A, AVLNode B) 
		{
	        return CompareEx(A, B.Data, B.Key);
	    }
	    
	    /// <summary>
	    /// Returns the node for Key: the new leaf when the key was absent, otherwise the existing
	    /// node, whose data is not replaced.
	    /// </summary>
	    public AVLNode Add(INodeData Data, float Key) 
		{
			if (first == null) 
			{
	            first = new AVLNode();
	            
	            first.Data = Data;
	            first.Key = Key;
	            first.H = 1;
	            
	            return first;
			}

	        AVLNode a = first;
	        AVLNode p = null;
	        
	        while( a != null && CompareEx(a, Data, Key) != 0 ) 
			{
	            p = a;
	            if (CompareEx(a, Data, Key) > 0)
	                a = a.L;
	            else if (CompareEx(a, Data, Key) < 0)
	                a = a.R;
	        }
	        
	        if( a != null ) // key already in the tree
	            return a;
	        
	        a = new AVLNode();
	        a.Data = Data;
	        a.Key = Key;
	        a.H = 1;
	        a.P = p;
	        
	        // p is where the search fell off the tree, so the new leaf goes into the empty child
	        // slot on the side its key belongs to.
	        if( Compare(a, p) < 0 )
	            p.L = a;
	        else
	            p.R = a;
	        
	        Balans(p);
	        return a;
	    }
	    
	    /// <summary>
	    /// Copies the in-order neighbour from the taller side into node and unlinks that neighbour
	    /// instead, so only a node with at most one child leaves the tree; no chain link is copied.
	    /// Returns the unlinked node, or null for null input.
	    /// </summary>
	    public AVLNode RemoveNode(AVLNode node) 
		{
	        AVLNode R = node;
	        AVLNode P, S;
	        AVLNode del = null; // no return value if the node didnt exist
	        
	        if( R == null )
	            return del;

	        if( R.Lh > R.Rh ) 
			{
	            // replace with the biggest node of the left side
	            P = R.L;
	            while( P.R != null )
	                P = P.R;
	            
	            // When S is R, the predecessor was R's direct left child, so R.L is relinked
	            // instead.
	            S = P.P;
	            if( S != R ) 
				{
	                S.R = P.L;
	                if( S.R != null )
	                    S.R.P = S;
	            }
	            else
				{
	                R.L = P.L;
	                if( R.L != null )
	                    R.L.P = R;
	            }
	            
	            R.Data = P.Data;
	            R.Key = P.Key;
	            
	            // Rebalancing starts at S, the parent of the node actually unlinked.
	            Balans(S);
	            del = P;
	        }
	        else if( R.Rh > 0 ) 
			{
	            // replace with the smallest node of the right side
	            P = R.R;
	            while( P.L != null )
	                P = P.L;
	            
	            S = P.P;
	            if( S != R ) 
				{
	                S.L = P.R;
	                if( S.L != null )
	                    S.L.P = S;
	            }
	            else
				{
	                R.R = P.R;
	                if( R.R != null )
	                    R.R.P = R;
	            }
	            
	            R.Data = P.Data;
	            R.Key = P.Key;
	            
	            Balans(S);
	            del = P;
	        }
	        else 
			{
	            // leaf: just unlink it from its parent
	            if( R.P == null ) 
	                first = null;
	            else if( R.P.L == R ) 
	                R.P.L = null;
	            else
	                R.P.R = null;
	            
	            del = R;
	            
	            if( R.P != null )
	                Balans(R.P);
	        }
	        
	        return del;
	    }
	    
	    /// <summary>
	    /// Finds the node by data reference with a full preorder search, then removes it; unmatched
	    /// data gives null.
	    /// </summary>
	    public AVLNode RemoveNode(INodeData data) 
		{
	        return RemoveNode( CheckINodeData(first, data) );
	    }
	    
	    private AVLNode CheckINodeData(AVLNode node, INodeData data) 
		{
	        if( node == null || node.Data == data )
	            return node;
	        
	        AVLNode found = CheckINodeData(node.L, data);
	        if( found != null )
	            return found;
	        
	        return CheckINodeData(node.R, data);
	    }
	    
	    public bool IsEmpty()
		{
			return (first==null);
		}
	    
	    public AVLNode Min() 
		{
	        AVLNode n = first;
	        while( n != null && n.L != null )
	            n = n.L;
	        
	        return n;
	    }
	    
	    /// <summary>
	    /// Returns a new, unlinked node copying the smallest key and its data, then removes the
	    /// original from the tree; null when empty.
	    /// </summary>
	    public AVLNode PopMin() 
		{ //peak and delete
	        AVLNode n = Min();
	        AVLNode del = null;
	        
	        if( n != null )
			{
	            del = new AVLNode();
	            del.Data = n.Data;
	            del.Key = n.Key;
	            RemoveNode(n);
	        }
	        
	        return del;
	    }
	    
	    public void Clear() 
		{
	        if (first != null) 
			{
	            ClearNode(first);
	            first = null;
	        }
	    }
	    
	    /// <summary>
	    /// Postorder, so children are detached before their parent; each AVLNode.Clear drops the
	    /// data and the link from the parent.
	    /// </summary>
	    private void ClearNode(AVLNode node) 
		{
	        if( node.L != null )
	            ClearNode(node.L);
	        
	        if( node.R != null )
	            ClearNode(node.R);
	        
	        node.Clear();
	    }
	}
}
