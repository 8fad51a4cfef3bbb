/*
 * Keeps entries ordered by a float key in a self-balancing AVL tree. Entries that share a key are
 * kept in a singly linked chain hanging off the tree node through N. AddNode and the RemoveNode
 * overloads change the shape and then call Balans from the lowest changed node upward, so the
 * cached heights Lh, Rh and H are updated and first follows the current root. Lookups go by key
 * with GetNodeList and then by data reference along the chain. hashIndex is a static helper that
 * turns a string into a float key from zero to size minus one.
 */
using UnityEngine;

//data structure that stores sorted data in a binary tree, thus its really fast to add, remove and search for data
//it's an hash map, so it got two pieces of information, a key which is the channel (or hash index), and a data 
//which is by where the information is stored
//the way to minimize collisions is to create a list with more than one element on the index
namespace DRADELOR.Structs 
{
	public class AVLHashTree
	{
		/// <summary>
		/// Root of the tree; null means empty. Balans, AddNode and the remove paths reassign it
		/// when the root changes.
		/// </summary>
		private AVLNode first;

		public AVLHashTree()
		{
			first = null;
		}

	    /// <summary>
	    /// Walks from Node up through parent links to the root, recomputing each node's heights
	    /// with Refresh. Where the two child heights differ by more than one, it rotates: a double
	    /// rotation when the taller child leans toward the inside, a single rotation otherwise. It
	    /// then continues from the new subtree root's parent. For example, keys 1, 2, 3 added in
	    /// order leave node 1 with Lh 0 and Rh 2; its right child leans right, so node 2 is rotated
	    /// up to become the root.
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
	            else 
				{

	                if (Node.Rh > Node.Lh) 
					{
	                    // The right child is heavier on its left, so C, the inner grandchild, is
	                    // lifted above both A and B.
	                    if( Node.R.Lh > Node.R.Rh )
						{
	                        A = Node;
	                        B = A.R;
	                        C = B.L;
	                        
	                        // C takes A's place under A's old parent, or becomes the root when A
	                        // had none.
	                        C.P = A.P;
	                        
	                        if( C.P != null )
							{
	                            if(C.P.R == A)
	                                C.P.R = C;
	                            else
	                                C.P.L = C;
	                        }
	                        
	                        A.P = C;
	                        B.P = C;
	                        
	                        // C's former subtrees are split: its left goes under A as right child
	                        // and its right goes under B as left child, which keeps the in-order
	                        // key order.
	                        A.R = C.L;
	                        
	                        if( A.R != null )
	                            A.R.P = A;
	                        
	                        C.L = A;
	                        B.L = C.R;
	                        
	                        if( B.L != null )
	                            B.L.P = B;
	                        
	                        C.R = B;
	                        
	                        // Heights are refreshed bottom-up: A and B are now children of C, so C
	                        // must be refreshed last.
	                        A.Refresh();
	                        B.Refresh();
	                        C.Refresh();
	                        
	                        if( first == A )
	                            first = C;
	                        
	                        Node = C.P;
	                    }
	                    else
						{
	                        // Right-right case: a single left rotation makes B the subtree root,
	                        // with A as its left child and B's old left subtree moved under A.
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
							{
	                            A.R.P = A;
	                        }
	                        
	                        B.L = A;
	                        
	                        A.Refresh();
	                        B.Refresh();
	                        
	                        if ( first == A )
	                        {
	                            first = B;
	                        }
	                        
	                        Node = B.P;
	                    }
	                }
	                else 
					{
	                    
	                    // Mirror of the right side: a left child leaning right calls for the
	                    // double rotation through its right child C.
	                    if( Node.L.Rh > Node.L.Lh )
						{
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
	                        // Left-left case: a single right rotation lifts B above A and moves
	                        // B's old right subtree under A.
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
	        }
	    }
	    
	    /// <summary>
	    /// Descends from the root comparing keys. A key already present is not added as a new tree
	    /// node; the entry is appended to that node's chain and the chained entry is returned.
	    /// Otherwise a new leaf of height 1 is hung under the last node visited and Balans runs
	    /// from that parent. Returns the node that now holds Data.
	    /// </summary>
	    public AVLNode AddNode(INodeData Data, float Key) 
		{
			if (first != null) 
			{
	            AVLNode a;
	            AVLNode p = null;
	            
	            a = first;
	
	    	    float result = CompareKeys(a.Key, Key);
	            while( a != null && (result = CompareKeys(a.Key, Key)) != 0 ) 
				{
	                p = a;
					if (result > 0)
						a = a.L;
					else
						a = a.R;
	            }
	            
	            if( a != null ) // if exists on the tree
					return AddToList(a, Data, Key );
	            
	            a = new AVLNode();
	            a.Data = Data;
	            a.Key = Key;
	            // New nodes start as leaves of height 1; Lh and Rh default to 0, matching what
	            // Refresh would compute.
	            a.H = 1;
	            a.P = p;
	            
	            // p is the last node visited, so the sign of the key difference decides which
	            // empty child slot the new leaf takes.
	            if( CompareNodes(a, p) < 0 )
	                p.L = a;
	            else
	                p.R = a;
	            
	            Balans(p);
	            return a;
	        }
	        else 
			{
	            first = new AVLNode();
	            
	            first.Data = Data;
	            first.Key = Key;
	            first.H = 1;
	            
	            return first;
	        }
	    }
	    
	    /// <summary>
	    /// Removes a tree node by copying the key, data and chain of its in-order neighbour from
	    /// the taller side into it, then unlinking that neighbour. So only a node with at most one
	    /// child is physically removed. The returned node is the one unlinked from the tree; after
	    /// a copy it still holds the same Data and Key that now live in node. Null input returns
	    /// null.
	    /// </summary>
	    public AVLNode RemoveNode(AVLNode node) 
		{
	        AVLNode R;
	        AVLNode P, S;
	        AVLNode del;
	        
	        R = node;
	        del = null; // no return value if the node didnt exist
	        
	        if( R != null ) 
			{
	            // Left side taller: the predecessor, the rightmost node of the left subtree, takes
	            // R's place.
	            if( R.Lh > R.Rh ) 
				{
	                P = R.L;
	                
	                while( P.R != null )
	                    P = P.R;
	                
	                // S is the predecessor's parent; when it is R itself the predecessor was R's
	                // direct left child, so R.L is relinked instead of S.R.
	                S = P.P;
	                
	                if(S != R) 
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
	                // Copying N moves the predecessor's collision chain along with its key, so the
	                // chain stays attached to the key it belongs to.
	                R.N = P.N;
	                
	                // Rebalancing starts at S, the lowest node whose subtree lost height.
	                Balans(S);
	                
	                del = P;
	            }
	            else if (R.Rh > 0) 
				{ // if, and only if R.Rh > 0, R.Lh <= R.Rh
	                // Successor: the leftmost node of the right subtree, mirrored from the branch
	                // above.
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
	                R.N = P.N;
	                
	                Balans(S);
	                
	                del = P;
	            }
	            else 
				{
	                
	                if( R.P == null && R != first ) 
					{
	                    // A chained entry has no tree links, so it is unlinked from its key's chain.
	                    P = GetNodeList(R.Key);
	                    return P != null ? RemoveFromList(P, R.Data, R.Key) : null;
	                }
	                // R is a leaf here: it is detached from its parent, or the tree becomes empty
	                // if it was the root.
	                if( R.P == null ) 
					{
	                    first = null;
	                } 
					else if( R.P.L == R ) 
					{
	                    R.P.L = null;
	                }
	                else
	                {
	                    R.P.R = null;
	                }
	                
	                del = R;
	                
	                if( R.P != null )
	                    Balans(R.P);
	                
	                R = null;
	            }
	        }
	        
	        return del;
	    }
	    
	    /// <summary>
	    /// Binary search by key. Returns the tree node heading the chain for that key, or null when
	    /// the key is absent or the tree is empty.
	    /// </summary>
	    public AVLNode GetNodeList(float key) 
		{
	        AVLNode node = first;
	        
	        if (first != null) 
			{
	            while( node != null ) 
				{
	                float result = CompareKeys(node.Key, key);
	                if(result > 0)
	                    node = node.L;
	                else if(result < 0)
	                    node = node.R;
	                else
	                    break; // return node
	            }
	        }
	        
	        return node;
	    }
	    
	    /// <summary>
	    /// Finds the chain for key, then the entry in it whose Data is the same reference as data;
	    /// null if either step fails.
	    /// </summary>
	    public AVLNode GetNode(INodeData data, float key) 
		{
	        AVLNode node = GetNodeList(key);
	        
	        if( node != null )
	            return GetFromList(node, data);
	        
	        return node;
	    }
	    
	    /// <summary>
	    /// Looks the node up by data reference rather than by key, so it may visit the whole tree.
	    /// When nothing matches, RemoveNode gets null and returns null.
	    /// </summary>
	    public AVLNode RemoveNode(INodeData data) 
		{
	        return RemoveNode( CheckNodeData(first, data) );
	    }
	    
	    /// <summary>
	    /// Preorder depth-first search over L and R links only; entries held in collision chains
	    /// are not visited.
	    /// </summary>
	    private AVLNode CheckNodeData(AVLNode node, INodeData data) 
		{
	        
	        if( node == null || node.Data == data )
	            return node;
	        
	        AVLNode walk = CheckNodeData(node.L, data);
	        if(walk != null)
	            return walk;
	        
	        return CheckNodeData(node.R, data);
	    }
	    
	    public bool IsEmpty()
		{
			return (first==null);
		}
	    
	    /// <summary>
	    /// Leftmost node, which holds the smallest key; null when the tree is empty.
	    /// </summary>
	    public AVLNode Min() 
		{
	        AVLNode n = first;
	        while( n != null && n.L != null )
	            n = n.L;
	        
	        if( n != null )
	            return n;
	        
	        return null;
	    }
	    
	    /// <summary>
	    /// Returns a new detached node carrying the smallest key and the head entry's data. If that
	    /// key has a chain, the head takes over the next chained entry's data and that entry is
	    /// unlinked, so the tree node stays. Otherwise the tree node is removed.
	    /// </summary>
	    public AVLNode PopMin() 
		{ //peak and delete
	        AVLNode n = first;
	        AVLNode del = null;
	        
	        while( n != null && n.L != null) // find the deepest left node
	            n = n.L;
	        
	        if( n != null )
			{ // if theres a node then delete it
	            del = new AVLNode();
	            del.Data = n.Data;
	            del.Key = n.Key;
	            if( n.N != null )
	            {
	                n.Data = n.N.Data;
	                n.N = n.N.N;
	            }
	            else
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
	    /// Postorder walk, so children are cleared before their parent; AVLNode.Clear also cuts
	    /// each node from its parent. Chained entries are only dropped from their head's N link.
	    /// </summary>
	    private void ClearNode(AVLNode node) 
		{
	        
	        if( node.L != null )
	            ClearNode(node.L);
	        
	        if( node.R != null )
	            ClearNode(node.R);
	        
	        node.Clear();
	    }
	    
	    /// <summary>
	    /// Walks to the chain's tail and appends a new entry there, keeping insertion order; the
	    /// same data may be added twice. Chained entries get no P, L, R or height.
	    /// </summary>
	    private AVLNode AddToList(AVLNode node, INodeData data, float key) 
		{

	        while( node.N != null ) 
				node = node.N;
	        
	        node.N = new AVLNode();
	        node.N.Data = data;
	        node.N.Key = key;
	        
	        return node.N;
	    }
	    
	    /// <summary>
	    /// Scans the chain starting at the tree node itself, matching by reference.
	    /// </summary>
	    private AVLNode GetFromList(AVLNode node, INodeData data) 
		{
	        while(node != null && node.Data != data)
	            node = node.N;
	        
	        if( node != null )
	            return node;
	        
	        return null;
	    }
	    
	    /// <summary>
	    /// Searches from node.N onward, so the tree node at the chain's head is never removed here.
	    /// Returns the unlinked entry, or null when data is not found after the head.
	    /// </summary>
	    private AVLNode RemoveFromList(AVLNode node, INodeData data, float key) 
		{
	        AVLNode d = null;
	        
	        while( node.N != null && node.N.Data != data ) 
	            node = node.N;
	        
	        if( node.N != null ) 
			{
	            d = node.N;
	            node.N = node.N.N;
	        }
	        
	        return d;
	    }
	    
	    //https://en.wikipedia.org/wiki/Hash_function#cite_note-CLR-16
	    public static float hashIndex(string s, int sizeOfHashMap) 
		{
			// Polynomial string hash with base 31, reduced by the size at each step. For example,
			// "ab" gives 97, then 98 + 31*(97%10) = 315, and with size 10 the index is 5.
			float h = 0;
			for (int i = 0; i< s.Length ; i++) 
			{
				// Reducing at every step keeps h below the size. A size of zero gives NaN, since
				// float remainder by zero does not throw.
				h= (s[i] + 31*h) % sizeOfHashMap;
			}
			// An empty string skips the loop and returns 0.
			return (h%sizeOfHashMap);
		}

		/// <summary>
		/// Only the sign of the difference is used: positive means Key1 is larger. For example,
		/// CompareKeys(5, 3) is 2, so a search at a node keyed 5 for key 3 goes left.
		/// </summary>
		private float CompareKeys (float Key1, float Key2) 
		{
			return Key1 - Key2;
		}

		private float CompareNodes (AVLNode A, AVLNode B) 
		{
	        return CompareKeys(A.Key, B.Key);
	    }



	}
		
	/// <summary>
	/// Serves both as a tree node, linked by P, L and R, and as a collision-chain entry, linked by
	/// N. Lh, Rh and H are cached heights that change only when Refresh runs, with an empty child
	/// counting as 0.
	/// </summary>
	public class AVLNode
	{
		//A Chave
		public float Key;
		
		//Dado Armazenado do lado da chave
		public INodeData Data;
		
		//A altura total do n
		public int H;
		
		//A altura da parte esquerda dele
		public int Lh;
		
		//A altura a direita dele
		public int Rh;
		
		//Aponta para seu pai, avo ou avo maior
		public AVLNode P;
		//aponta para seu filho esquerdo ou esquerdinho
		public AVLNode L;
		//aponta para seu filho direito ou direitinho
		public AVLNode R;
		
		//aponta para o prox dado, ou seja, serve para evitar colisões
		public AVLNode N;
		
		public AVLNode() 
		{}

	    /// <summary>
	    /// Recomputes Lh and Rh from the children's H and sets H to one more than the taller; a
	    /// leaf gets 1. Children must be refreshed first for the result to be correct.
	    /// </summary>
	    public void Refresh () 
		{
	        if( L != null )
	            Lh = L.H;
	        else
	            Lh = 0;
	        
	        if( R != null )
	            Rh = R.H;
	        else
	            Rh = 0;
	        
	        if (Rh > Lh) {
				H = Rh + 1;
			} else	
				H = Lh + 1;
	    }

	    /// <summary>
	    /// Drops Data and the chain link and detaches this node from its parent's matching child
	    /// slot; its own L and R links are left as they are.
	    /// </summary>
	    public void Clear () 
		{
	        
	        Data = null; // this tells the Garbage Collector that our object/data is unneeded
	        N = null;
	        
	        if( P != null ) 
			{
	            if( this == P.L )
	                P.L = null;
	            else if( this == P.R )
	                P.R = null;
	            
	            P = null;
	        }
	    }

	}
}
