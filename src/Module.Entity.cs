internal partial class Module
{
    /// <summary>
    /// Releases storage for __n lights at 96 bytes each, so __n = 3 frees 288 bytes. A null pointer
    /// is ignored.
    /// </summary>
    public static unsafe void GraphicsLightAllocatorDeallocate(_STL.GraphicsLightAllocator* c, GAME.GraphicsLight* __p, uint __n)
    {
        if(__p != null)
        {
            Deallocate((void*)__p,__n * 96);
        }
    }
    /// <summary>
    /// The tree object's first word holds the address of its header node. The root link is that
    /// header's slot at offset 4, the same offset IntSoundTreeNodeParent uses for a node's parent.
    /// A pointer to the slot is returned, so callers can rewrite the root through it.
    /// </summary>
    public static unsafe _STL.TileTreeNode** TileTreeRoot(_STL.TileTree* c)
    {
        return ((_STL.TileTreeNode**)(*((nint*)c) + 4));
    }
    /// <summary>
    /// The leftmost link is the header's slot at offset 8, the offset a node uses for its left
    /// child.
    /// </summary>
    public static unsafe _STL.TileTreeNode** TileTreeLeftmost(_STL.TileTree* c)
    {
        return ((_STL.TileTreeNode**)(*((nint*)c) + 8));
    }
    /// <summary>
    /// The rightmost link is the header's slot at offset 12, the offset a node uses for its right
    /// child.
    /// </summary>
    public static unsafe _STL.TileTreeNode** TileTreeRightmost(_STL.TileTree* c)
    {
        return ((_STL.TileTreeNode**)(*((nint*)c) + 12));
    }
    public static unsafe void TileNodeAllocatorDestruct(_STL.TileNodeAllocator* c)
    {
    }
    /// <summary>
    /// Tile tree nodes are 68 bytes each, the same size TileTreeEraseSubtree passes when it frees
    /// single nodes. A null pointer is skipped.
    /// </summary>
    public static unsafe void TileNodeAllocatorDeallocate(_STL.TileNodeAllocator* c, _STL.TileTreeNode* __p, uint __n)
    {
        if(__p != null)
        {
            Deallocate((void*)__p,__n * 68);
        }
    }
    /// <summary>
    /// Vec3 elements are 12 bytes, so __n = 10 frees 120 bytes. A null pointer is skipped.
    /// </summary>
    public static unsafe void Vec3StorageAllocatorDeallocate(_STL.Vec3StorageAllocator* c, GAME.Vec3* __p, uint __n)
    {
        if(__p != null)
        {
            Deallocate((void*)__p,__n * 12);
        }
    }
    /// <summary>
    /// Only the pointer is kept, in the proxy's first word. The allocator argument is not stored.
    /// </summary>
    public static unsafe _STL.Vec3StorageAllocProxy* Vec3StorageAllocProxyConstruct(_STL.Vec3StorageAllocProxy* c, _STL.Vec3StorageAllocator* __a, GAME.Vec3* __p)
    {
        *((GAME.Vec3**)c) = __p;
        return c;
    }
    /// <summary>
    /// The iterator holds two words: the current node at offset 0 and the owning table at offset 4.
    /// </summary>
    public static unsafe _STL.ObjectHashConstIterator* ObjectHashConstIteratorConstruct(_STL.ObjectHashConstIterator* c, _STL.ObjectHashNode* __n, _STL.ObjectHashTable* __tab)
    {
        *(_STL.ObjectHashNode**)c = __n;
        *((_STL.ObjectHashTable**)((nint)c + 4)) = __tab;
        return c;
    }
    /// <summary>
    /// Same header layout as the tile tree: the first word points to the header node, and its
    /// offset-4 slot is the root link.
    /// </summary>
    public static unsafe _STL.IntSoundTreeNode** IntSoundTreeRoot(_STL.IntSoundTree* c)
    {
        return ((_STL.IntSoundTreeNode**)(*((nint*)c) + 4));
    }
    /// <summary>
    /// The header's offset-8 slot holds the leftmost node.
    /// </summary>
    public static unsafe _STL.IntSoundTreeNode** IntSoundTreeLeftmost(_STL.IntSoundTree* c)
    {
        return ((_STL.IntSoundTreeNode**)(*((nint*)c) + 8));
    }
    /// <summary>
    /// The header's offset-12 slot holds the rightmost node.
    /// </summary>
    public static unsafe _STL.IntSoundTreeNode** IntSoundTreeRightmost(_STL.IntSoundTree* c)
    {
        return ((_STL.IntSoundTreeNode**)(*((nint*)c) + 12));
    }
    public static unsafe void SoundNodeAllocatorDestruct(_STL.SoundNodeAllocator* c)
    {
    }
    /// <summary>
    /// Sound tree nodes are 92 bytes each, the same size IntSoundTreeEraseSubtree releases per
    /// node. A null pointer is ignored.
    /// </summary>
    public static unsafe void SoundNodeAllocatorDeallocate(_STL.SoundNodeAllocator* c, _STL.IntSoundTreeNode* __p, uint __n)
    {
        if(__p != null)
        {
            Deallocate((void*)__p,__n * 92);
        }
    }
    /// <summary>
    /// The map iterator is a single word holding the current node's address.
    /// </summary>
    public static unsafe _STL.IntSoundMapIterator* IntSoundMapIteratorConstruct(_STL.IntSoundMapIterator* c, _STL.IntSoundTreeNode* __x)
    {
        *((_STL.IntSoundTreeNode**)c) = __x;
        return c;
    }
    public static unsafe _STL.IntSoundMapConstIterator* IntSoundMapConstIteratorConstruct(_STL.IntSoundMapConstIterator* c, _STL.IntSoundTreeNode* __x)
    {
        *((_STL.IntSoundTreeNode**)c) = __x;
        return c;
    }
    /// <summary>
    /// The bit iterator stores a word pointer at offset 0 and a bit index at offset 4. The index is
    /// expected to be in 0..31, because the increment and decrement wrap logic assumes that range.
    /// </summary>
    public static unsafe _STL.BitIterator* BitIteratorConstruct(_STL.BitIterator* c, uint* __x, uint __y)
    {
        *((uint**)c) = __x;
        *(int*)((nint)c + 4) = (int)__y;
        return c;
    }
    public static unsafe _STL.Vec3StorageAllocator* Vec3StorageAllocatorCopy(_STL.Vec3StorageAllocator* c, _STL.Vec3StorageAllocator* __unnamed000)
    {
        return c;
    }
    public static unsafe _STL.ObjectHashIterator* ObjectHashIteratorConstruct(_STL.ObjectHashIterator* c, _STL.ObjectHashNode* __n, _STL.ObjectHashTable* __tab)
    {
        *(_STL.ObjectHashNode**)c = __n;
        *((_STL.ObjectHashTable**)((nint)c + 4)) = __tab;
        return c;
    }
    /// <summary>
    /// A node's color flag is its first byte, ahead of the parent link at 4 and the child links at
    /// 8 and 12.
    /// </summary>
    public static unsafe bool* IntSoundTreeNodeColor(_STL.IntSoundTreeNode* __x)
    {
        return ((bool*)__x);
    }
    public static unsafe _STL.IntSoundNodeAllocProxy* IntSoundNodeAllocProxyConstruct(_STL.IntSoundNodeAllocProxy* c, _STL.SoundNodeAllocator* __a, _STL.IntSoundTreeNode* __p)
    {
        *((_STL.IntSoundTreeNode**)c) = __p;
        return c;
    }
    public static unsafe _STL.BitConstIterator* BitConstIteratorConstruct(_STL.BitConstIterator* c, uint* __x, uint __y)
    {
        *((uint**)c) = __x;
        *(int*)((nint)c + 4) = (int)__y;
        return c;
    }
    public static unsafe _STL.SoundNodeAllocator* SoundNodeAllocatorCopy(_STL.SoundNodeAllocator* c, _STL.SoundNodeAllocator* __unnamed000)
    {
        return c;
    }
    /// <summary>
    /// Frees the tile subtree rooted at __x without running any value destructor. The recursive
    /// call empties each right child, while the loop walks down the left links, so recursion depth
    /// grows only along right links. A null __x does nothing.
    /// </summary>
    public static unsafe void TileTreeEraseSubtree(_STL.TileTree* c, _STL.TileTreeNode* __x)
    {
        if(__x != null)
        {
            _STL.TileTreeNode* __y;
            do
            {
                TileTreeEraseSubtree(c,*((_STL.TileTreeNode**)((nint)__x + 12)));
                // The left link has to be read here, because the node's memory is released on the
                // next line.
                __y = *((_STL.TileTreeNode**)((nint)__x + 8));
                Deallocate((void*)__x,68u);
                __x = __y;
            } while(__y != null);
        }
    }
    /// <summary>
    /// Same teardown for 92-byte nodes, but each node's value at offset 16 is destroyed with ConstIntSoundPairDestruct
    /// before the node's memory is released.
    /// </summary>
    public static unsafe void IntSoundTreeEraseSubtree(_STL.IntSoundTree* c, _STL.IntSoundTreeNode* __x)
    {
        if(__x != null)
        {
            _STL.IntSoundTreeNode* __y;
            do
            {
                // The right subtree is emptied first. The loop then continues into the left child,
                // whose link is read before the node is released.
                IntSoundTreeEraseSubtree(c,*((_STL.IntSoundTreeNode**)((nint)__x + 12)));
                __y = *((_STL.IntSoundTreeNode**)((nint)__x + 8));
                ConstIntSoundPairDestruct((_STL.ConstIntSoundPair*)((nint)__x + 16));
                Deallocate((void*)__x,92u);
                __x = __y;
            } while(__y != null);
        }
    }
    /// <summary>
    /// Copies the int key at offset 0, then copy-constructs the sound descriptor at offset 4 from
    /// the source pair's descriptor.
    /// </summary>
    public static unsafe _STL.ConstIntSoundPair* ConstIntSoundPairConstruct(_STL.ConstIntSoundPair* c, _STL.IntSoundPair* __p)
    {
        *((int*)c) = *((int*)__p);
        SoundDescriptorCopyConstruct((GAME.SoundDescriptor*)((nint)c + 4),(GAME.SoundDescriptor*)((nint)__p + 4));
        return c;
    }
    public static unsafe void DestroyRenderableEntryRange(GAME.GraphicsSceneRenderer.RenderableEntry* __first, GAME.GraphicsSceneRenderer.RenderableEntry* __last)
    {
    }
    public static unsafe void DestroyGraphicsLightRange(GAME.GraphicsLight* __first, GAME.GraphicsLight* __last)
    {
    }
    public static unsafe void DestroyVec3Range(GAME.Vec3* __first, GAME.Vec3* __last)
    {
    }
    /// <summary>
    /// SoundTreeFind's result is a node address, and it becomes the iterator's only word. The const
    /// overload below does the same.
    /// </summary>
    public static unsafe _STL.IntSoundMapIterator* IntSoundTreeFind(_STL.IntSoundTree* c, _STL.IntSoundMapIterator* __result, int* __x)
    {
        *((int*)__result) = SoundTreeFind(c,__x);
        return __result;
    }
    public static unsafe _STL.IntSoundMapConstIterator* IntSoundTreeFind(_STL.IntSoundTree* c, _STL.IntSoundMapConstIterator* __result, int* __x)
    {
        *((int*)__result) = SoundTreeFind(c,__x);
        return __result;
    }
    /// <summary>
    /// Every 4-byte slot in [__first, __last) receives *__val. The loop stops only on exact pointer
    /// equality, so the range must span a whole number of slots. An empty range writes nothing.
    /// </summary>
    public static unsafe void UIntFill(uint* __first, uint* __last, int* __val)
    {
        if(__first != __last)
        {
            do
            {
                *((int*)__first) = *__val;
                __first = (uint*)((nint)__first + 4);
            } while(__first != __last);
        }
    }
    public static unsafe _STL.UIntAllocator* UIntAllocatorRebindConstruct(_STL.UIntAllocator* c, _STL.BitVectorAllocator* __unnamed000)
    {
        return c;
    }
    public static unsafe void DestroyConstIntSoundPair(_STL.ConstIntSoundPair* __pointer)
    {
        ConstIntSoundPairDestruct(__pointer);
    }
    public static unsafe _STL.SoundNodeAllocator* SoundNodeAllocatorRebindConstruct(_STL.SoundNodeAllocator* c, _STL.SoundPairAllocator* __unnamed000)
    {
        return c;
    }
    /// <summary>
    /// Runs the pair's destructor, then frees the memory only when bit 0 of __flags is set. For
    /// example, flags 1 destroys and frees, while flags 0 only destroys. Either way c is returned.
    /// </summary>
    public static unsafe void* ConstIntSoundPairDeletingDestruct(_STL.ConstIntSoundPair* c, uint __flags)
    {
        ConstIntSoundPairDestruct(c);
        if((__flags & 1) != 0)
        {
            delete((void*)c);
        }
        return (void*)c;
    }
    /// <summary>
    /// The bit index at offset 4 runs 0..31 within the word at offset 0. Stepping past 31 resets
    /// the index to 0 and moves the word pointer forward one 4-byte word. For example, (p, 31)
    /// becomes (p+4 bytes, 0), and (p, 5) becomes (p, 6).
    /// </summary>
    public static unsafe _STL.BitIterator* BitIteratorIncrement(_STL.BitIterator* c)
    {
        uint __old_cur = (uint)*(int*)((nint)c + 4);
        *(int*)((nint)c + 4) = (int)__old_cur + 1;
        if(__old_cur == 31)
        {
            *(int*)((nint)c + 4) = 0;
            *((int**)c) = *((int**)c) + 1;
        }
        return c;
    }
    /// <summary>
    /// Mirror of the increment. From index 0 the iterator becomes index 31 of the previous word,
    /// e.g. (p, 0) becomes (p-4 bytes, 31). In that case the interim write of -1 is overwritten.
    /// </summary>
    public static unsafe _STL.BitIterator* BitIteratorDecrement(_STL.BitIterator* c)
    {
        uint __old_cur = (uint)*(int*)((nint)c + 4);
        *(int*)((nint)c + 4) = (int)__old_cur - 1;
        if(__old_cur == 0)
        {
            *(int*)((nint)c + 4) = 31;
            *((int**)c) = *((int**)c) + -1;
        }
        return c;
    }
    /// <summary>
    /// Counts the bits between two iterators. The byte distance between the word pointers, shifted
    /// right by 2, gives whole words; that times 32, minus __x's bit index, plus c's bit index, is
    /// the result. Example: c at (p+8, 3) and __x at (p, 30) gives 2*32 - 30 + 3 = 37. The result
    /// is negative when c lies before __x.
    /// </summary>
    public static unsafe int BitIteratorDifference(_STL.BitIterator* c, _STL.BitIterator* __x)
    {
        return (*((int*)c) - *((int*)__x) >> 2) * 32 - *(int*)((nint)__x + 4) + *(int*)((nint)c + 4);
    }
    public static unsafe _STL.TileTreeNode** TileTreeNodeLeft(_STL.TileTreeNode* __x)
    {
        return ((_STL.TileTreeNode**)((nint)__x + 8));
    }
    public static unsafe _STL.TileTreeNode** TileTreeNodeRight(_STL.TileTreeNode* __x)
    {
        return ((_STL.TileTreeNode**)((nint)__x + 12));
    }
    /// <summary>
    /// The table is first resized with one more than the value at offset 16, so the following
    /// insert can run without resizing. The insert result is written into __result, which is also
    /// returned.
    /// </summary>
    public static unsafe _STL.ObjectHashInsertResult* ObjectHashMapInsert(_STL.ObjectHashMap* c, _STL.ObjectHashInsertResult* __result, _STL.UIntObjectPair* __obj)
    {
        ObjectHashTableResize((_STL.ObjectHashTable*)c,(uint)*(int*)((nint)c + 16) + 1);
        ObjectHashTableInsertUniqueNoResize((_STL.ObjectHashTable*)c,__result,__obj);
        return __result;
    }
    /// <summary>
    /// Builds the 8-byte pair: the uint key at offset 0 and the Object pointer at offset 4.
    /// </summary>
    public static unsafe _STL.UIntObjectPair* UIntObjectPairConstruct(_STL.UIntObjectPair* c, uint* __a, GAME.Object** __b)
    {
        *((uint*)c) = *__a;
        *((GAME.Object**)((nint)c + 4)) = *__b;
        return c;
    }
    public static unsafe bool IntLess(_STL.IntLessFunctor* c, int* __x, int* __y)
    {
        return *__x < *__y;
    }
    public static unsafe _STL.IntSoundTreeNode** IntSoundTreeNodeLeft(_STL.IntSoundTreeNode* __x)
    {
        return ((_STL.IntSoundTreeNode**)((nint)__x + 8));
    }
    public static unsafe _STL.IntSoundTreeNode** IntSoundTreeNodeRight(_STL.IntSoundTreeNode* __x)
    {
        return ((_STL.IntSoundTreeNode**)((nint)__x + 12));
    }
    public static unsafe int* IntSoundTreeNodeKey(_STL.IntSoundTreeNode* __x)
    {
        return ((int*)((nint)__x + 16));
    }
    public static unsafe int* IntSoundTreeNodeKey(_STL._Rb_tree_node_base* __x)
    {
        return ((int*)((nint)__x + 16));
    }
    /// <summary>
    /// Same layout as ConstIntSoundPair: the int key at offset 0, followed by a copy-constructed
    /// descriptor at offset 4.
    /// </summary>
    public static unsafe _STL.IntSoundPair* IntSoundPairConstruct(_STL.IntSoundPair* c, int* __a, GAME.SoundDescriptor* __b)
    {
        *((int*)c) = *__a;
        SoundDescriptorCopyConstruct((GAME.SoundDescriptor*)((nint)c + 4),__b);
        return c;
    }
    /// <summary>
    /// The insert result holds the iterator's node word at offset 0 and the bool flag at offset 4.
    /// </summary>
    public static unsafe _STL.IntSoundMapInsertResult* IntSoundMapInsertResultConstruct(_STL.IntSoundMapInsertResult* c, _STL.IntSoundMapIterator* __a, bool* __b)
    {
        *((int*)c) = *(int*)__a;
        *(bool*)((nint)c + 4) = *__b;
        return c;
    }
    /// <summary>
    /// Replaces the stored node with TreeIncrement's result and returns the same iterator, so calls
    /// can be chained.
    /// </summary>
    public static unsafe _STL.IntSoundMapIterator* IntSoundMapIteratorIncrement(_STL.IntSoundMapIterator* c)
    {
        *((int*)c) = TreeIncrement(*((int*)c));
        return c;
    }
    public static unsafe int* ConstIntSoundPairSelectFirst(_STL.IntSoundSelectFirst* c, _STL.ConstIntSoundPair* __x)
    {
        return ((int*)__x);
    }
    /// <summary>
    /// Same grow-then-insert sequence as ObjectHashMapInsert, applied directly to the table.
    /// </summary>
    public static unsafe _STL.ObjectHashInsertResult* ObjectHashTableInsertUnique(_STL.ObjectHashTable* c, _STL.ObjectHashInsertResult* __result, _STL.UIntObjectPair* __obj)
    {
        ObjectHashTableResize(c,(uint)*(int*)((nint)c + 16) + 1);
        ObjectHashTableInsertUniqueNoResize(c,__result,__obj);
        return __result;
    }
    /// <summary>
    /// A node's pair starts at offset 16, after the color, parent, left and right fields. The key
    /// sits at 16, as IntSoundTreeNodeKey also reads, and the descriptor at 20.
    /// </summary>
    public static unsafe _STL.ConstIntSoundPair* IntSoundTreeNodeValue(_STL.IntSoundTreeNode* __x)
    {
        return ((_STL.ConstIntSoundPair*)((nint)__x + 16));
    }
    public static unsafe void DestroyTileTreeValue(_STL.TileTreeValue* __pointer)
    {
    }
    public static unsafe void DestroyRenderableEntryRangeDispatch(GAME.GraphicsSceneRenderer.RenderableEntry* __first, GAME.GraphicsSceneRenderer.RenderableEntry* __last, GAME.GraphicsSceneRenderer.RenderableEntry* __unnamed002)
    {
    }
    public static unsafe void DestroyGraphicsLightRangeDispatch(GAME.GraphicsLight* __first, GAME.GraphicsLight* __last, GAME.GraphicsLight* __unnamed002)
    {
    }
    public static unsafe void DestroyVec3RangeDispatch(GAME.Vec3* __first, GAME.Vec3* __last, GAME.Vec3* __unnamed002)
    {
    }
    /// <summary>
    /// The bucket is the key (the pair's first uint) modulo the size of the bucket vector stored at
    /// offset 4. Example: key 37 with 16 buckets gives bucket 5. The vector must be non-empty,
    /// since % by zero throws DivideByZeroException.
    /// </summary>
    public static unsafe uint ObjectHashTableBucketNum(_STL.ObjectHashTable* c, _STL.UIntObjectPair* __obj)
    {
        uint __n = HashBucketVectorSize((_STL.HashBucketVector*)((nint)c + 4));
        return *((uint*)__obj) % __n;
    }
    /// <summary>
    /// Takes the bucket count from the caller, so a pair can be bucketed against a count other than
    /// the current vector size.
    /// </summary>
    public static unsafe uint ObjectHashTableBucketNum(_STL.ObjectHashTable* c, _STL.UIntObjectPair* __obj, uint __n)
    {
        return *((uint*)__obj) % __n;
    }
    /// <summary>
    /// Hash nodes are 12 bytes. A null node is ignored.
    /// </summary>
    public static unsafe void ObjectHashTableDeleteNode(_STL.ObjectHashTable* c, _STL.ObjectHashNode* __n)
    {
        if(__n != null)
        {
            Deallocate((void*)__n,12u);
        }
    }
    public static unsafe bool UIntEqualTo(_STL.UIntEqualToFunctor* c, uint* __x, uint* __y)
    {
        return *__x == *__y;
    }
    public static unsafe uint* UIntObjectPairSelectFirst(_STL.UIntObjectSelectFirst* c, _STL.UIntObjectPair* __x)
    {
        return ((uint*)__x);
    }
    public static unsafe _STL.IntSoundTreeNode** IntSoundTreeNodeParent(_STL.IntSoundTreeNode* __x)
    {
        return ((_STL.IntSoundTreeNode**)((nint)__x + 4));
    }
    /// <summary>
    /// Same modulo rule as ObjectHashTableBucketNum, applied to a bare key instead of a pair.
    /// </summary>
    public static unsafe uint ObjectHashTableBucketNumKey(_STL.ObjectHashTable* c, uint* __key)
    {
        uint __n = HashBucketVectorSize((_STL.HashBucketVector*)((nint)c + 4));
        return *__key % __n;
    }
    public static unsafe uint ObjectHashTableBucketNumKey(_STL.ObjectHashTable* c, uint* __key, uint __n)
    {
        return *__key % __n;
    }
    /// <summary>
    /// Frees __n hash nodes at 12 bytes each. A null pointer is skipped.
    /// </summary>
    public static unsafe void ObjectHashNodeAllocatorDeallocate(_STL.ObjectHashNodeAllocator* c, _STL.ObjectHashNode* __p, uint __n)
    {
        if(__p != null)
        {
            Deallocate((void*)__p,__n * 12);
        }
    }
    public static unsafe void DestroyRenderableEntryRangeNontrivial(GAME.GraphicsSceneRenderer.RenderableEntry* __first, GAME.GraphicsSceneRenderer.RenderableEntry* __last, _STL.__false_type* __unnamed002)
    {
    }
    public static unsafe void DestroyGraphicsLightRangeNontrivial(GAME.GraphicsLight* __first, GAME.GraphicsLight* __last, _STL.__false_type* __unnamed002)
    {
    }
    public static unsafe void DestroyVec3RangeNontrivial(GAME.Vec3* __first, GAME.Vec3* __last, _STL.__false_type* __unnamed002)
    {
    }
    /// <summary>
    /// Copy-constructs the pair in place at __p. The try/finally with __succeeded calls
    /// delete(__cleanup, __p) only if the copy throws. A null __p skips the copy and still counts
    /// as success.
    /// </summary>
    public static unsafe void ConstructUIntObjectPair(_STL.UIntObjectPair* __p, _STL.UIntObjectPair* __val)
    {
        _STL.UIntObjectPair* __cleanup = __p;
        bool __succeeded = false;
        try
        {
            if(__p != null)
            {
                *((uint*)__p) = *((uint*)__val);
                *((GAME.Object**)((nint)__p + 4)) = *((GAME.Object**)((nint)__val + 4));
            }
            __succeeded = true;
        }
        finally
        {
            if(!__succeeded)
            {
                delete((void*)__cleanup,(void*)__p);
            }
        }
    }
    public static unsafe void DestroyUIntObjectPair(_STL.UIntObjectPair* __pointer)
    {
    }
    /// <summary>
    /// Same placement pattern as ConstructUIntObjectPair. If SoundDescriptorCopyConstruct throws,
    /// the finally block passes the target to delete before the exception continues.
    /// </summary>
    public static unsafe void ConstructConstIntSoundPair(_STL.ConstIntSoundPair* __p, _STL.ConstIntSoundPair* __val)
    {
        _STL.ConstIntSoundPair* __cleanup = __p;
        bool __succeeded = false;
        try
        {
            if(__p != null)
            {
                *((int*)__p) = *((int*)__val);
                SoundDescriptorCopyConstruct((GAME.SoundDescriptor*)((nint)__p + 4),(GAME.SoundDescriptor*)((nint)__val + 4));
            }
            __succeeded = true;
        }
        finally
        {
            if(!__succeeded)
            {
                delete((void*)__cleanup,(void*)__p);
            }
        }
    }
    /// <summary>
    /// Copies the key and the Object pointer field by field. Only the 4-byte pointer is copied, so
    /// both pairs refer to the same Object.
    /// </summary>
    public static unsafe _STL.UIntObjectPair* UIntObjectPairConstruct(_STL.UIntObjectPair* c, _STL.UIntObjectPair* __o)
    {
        *((uint*)c) = *((uint*)__o);
        *((GAME.Object**)((nint)c + 4)) = *((GAME.Object**)((nint)__o + 4));
        return c;
    }
    /// <summary>
    /// Same steps as ConstIntSoundPairConstruct: key first, then the descriptor's copy constructor
    /// at offset 4.
    /// </summary>
    public static unsafe _STL.ConstIntSoundPair* ConstIntSoundPairCopy(_STL.ConstIntSoundPair* c, _STL.ConstIntSoundPair* __o)
    {
        *((int*)c) = *((int*)__o);
        SoundDescriptorCopyConstruct((GAME.SoundDescriptor*)((nint)c + 4),(GAME.SoundDescriptor*)((nint)__o + 4));
        return c;
    }
    public static unsafe void DestroyRenderableEntry(GAME.GraphicsSceneRenderer.RenderableEntry* __pointer)
    {
    }
    public static unsafe void DestroyGraphicsLight(GAME.GraphicsLight* __pointer)
    {
    }
    public static unsafe void DestroyVec3(GAME.Vec3* __pointer)
    {
    }
    public static unsafe _STL.UIntLessFunctor* MakeUIntLess(_STL.UIntLessFunctor* c, uint* __unnamed000)
    {
        return c;
    }
    /// <summary>
    /// Binary search over a sorted uint range that returns the first element not less than *__val.
    /// The element count is the byte distance shifted right by 2. When the middle element is
    /// smaller, the search continues after the middle with __len - __half - 1 elements; otherwise
    /// it keeps the first __half. Example: [1,3,5,7] with value 5 narrows to index 2. If every
    /// element is smaller, __last is returned.
    /// </summary>
    public static unsafe uint* UIntLowerBound(uint* __first, uint* __last, uint* __val, _STL.UIntLessFunctor __comp, int* __unnamed004)
    {
        int __len = (int)((nint)__last - (nint)__first >> 2);
        if(__len > 0)
        {
            do
            {
                int __half = __len >> 1;
                uint* __middle = (uint*)((nint)__first + __half * 4);
                if(*__middle < *__val)
                {
                    __first = (uint*)((nint)__middle + 4);
                    __len = -1 - __half + __len;
                }
                else
                {
                    __len = __half;
                }
            } while(__len > 0);
        }
        return __first;
    }
    /// <summary>
    /// Subtracts the two stored pointers read as 32-bit ints. For sbyte this byte difference is
    /// also the element count.
    /// </summary>
    public static unsafe int CharDistance(sbyte** __first, sbyte** __last)
    {
        return *((int*)__last) - *((int*)__first);
    }
    /// <summary>
    /// memmove tolerates overlapping ranges and returns its destination, so adding the count gives
    /// one past the last byte written. Example: copying 5 bytes to r returns r+5. An empty range
    /// returns __result without calling memmove.
    /// </summary>
    public static unsafe sbyte* CharCopy(sbyte* __first, sbyte* __last, sbyte* __result)
    {
        if(__last == __first)
        {
            return __result;
        }
        else
        {
            int __count = (int)((nint)__last - (nint)__first);
            return (sbyte*)((nint)memmove((void*)__result,(void*)__first,(uint)__count) + (nint)__count);
        }
    }
    public static unsafe bool UIntLess(_STL.UIntLessFunctor* c, uint* __x, uint* __y)
    {
        return *__x < *__y;
    }
    /// <summary>
    /// The byte difference shifted right by 2 is the uint count, so pointers 20 bytes apart give 5.
    /// </summary>
    public static unsafe int UIntDistance(uint** __first, uint** __last)
    {
        return *((int*)__last) - *((int*)__first) >> 2;
    }
    /// <summary>
    /// Moves the pointer stored at __i by __n uint elements (__n &lt;&lt; 2 bytes). A negative __n
    /// moves it backward.
    /// </summary>
    public static unsafe void UIntAdvance(uint** __i, int __n)
    {
        *((int*)__i) = *((int*)__i) + (__n << 2);
    }
    /// <summary>
    /// Same byte-difference result as CharDistance.
    /// </summary>
    public static unsafe int CharDistanceRandomAccess(sbyte** __first, sbyte** __last, _STL.random_access_iterator_tag* __unnamed002)
    {
        return *((int*)__last) - *((int*)__first);
    }
    /// <summary>
    /// Same copy as CharCopy.
    /// </summary>
    public static unsafe sbyte* CharCopyAux(sbyte* __first, sbyte* __last, sbyte* __result, _STL.__true_type* __unnamed003)
    {
        if(__last == __first)
        {
            return __result;
        }
        else
        {
            int __count = (int)((nint)__last - (nint)__first);
            return (sbyte*)((nint)memmove((void*)__result,(void*)__first,(uint)__count) + (nint)__count);
        }
    }
    /// <summary>
    /// Same element count as UIntDistance.
    /// </summary>
    public static unsafe int UIntDistanceRandomAccess(uint** __first, uint** __last, _STL.random_access_iterator_tag* __unnamed002)
    {
        return *((int*)__last) - *((int*)__first) >> 2;
    }
    /// <summary>
    /// Same pointer move as UIntAdvance.
    /// </summary>
    public static unsafe void UIntAdvanceRandomAccess(uint** __i, int __n, _STL.random_access_iterator_tag* __unnamed002)
    {
        *((int*)__i) = *((int*)__i) + (__n << 2);
    }
    /// <summary>
    /// Same copy as CharCopy.
    /// </summary>
    public static unsafe sbyte* CharCopyPtrs(sbyte* __first, sbyte* __last, sbyte* __result, _STL.__true_type* __unnamed003)
    {
        if(__last == __first)
        {
            return __result;
        }
        else
        {
            int __count = (int)((nint)__last - (nint)__first);
            return (sbyte*)((nint)memmove((void*)__result,(void*)__first,(uint)__count) + (nint)__count);
        }
    }
    /// <summary>
    /// Same copy as CharCopy.
    /// </summary>
    public static unsafe sbyte* CharCopyTrivial(sbyte* __first, sbyte* __last, sbyte* __result, _STL.__true_type* __unnamed003)
    {
        if(__last == __first)
        {
            return __result;
        }
        else
        {
            int __count = (int)((nint)__last - (nint)__first);
            return (sbyte*)((nint)memmove((void*)__result,(void*)__first,(uint)__count) + (nint)__count);
        }
    }
    public static unsafe GAME.Mat4* Mat4Construct(GAME.Mat4* c)
    {
        return c;
    }
    /// <summary>
    /// The matrix is 16 floats in row-major order, so element (r, col) is float index r*4+col.
    /// Example: (2, 1) is index 9, at byte offset 36. There is no range check, so r and col must
    /// each be 0..3.
    /// </summary>
    public static unsafe float Mat4GetElement(GAME.Mat4* c, int r, int col)
    {
        return *(float*)((nint)(r * 4 + col) * 4 + (nint)c);
    }
    /// <summary>
    /// Returns the element's address for writing, using the same row-major indexing as
    /// Mat4GetElement.
    /// </summary>
    public static unsafe float* Mat4ElementAt(GAME.Mat4* c, int r, int col)
    {
        return ((float*)((nint)(r * 4 + col) * 4 + (nint)c));
    }
    /// <summary>
    /// Allocates 400 bytes and runs ViewerEntityConstruct in them. If the constructor throws, the
    /// finally block frees the memory before the exception propagates. If allocation returns null,
    /// null is returned and nothing is constructed.
    /// </summary>
    public static unsafe void* ViewerEntityCreate()
    {
        GAME.ViewerEntity* __cleanup = (GAME.ViewerEntity*)@new(400u);
        bool __succeeded = false;
        GAME.ViewerEntity* __entity = null;
        try
        {
            if(__cleanup != null)
            {
                __entity = ViewerEntityConstruct(__cleanup);
            }
            __succeeded = true;
        }
        finally
        {
            if(!__succeeded)
            {
                delete((void*)__cleanup);
            }
        }
        return (void*)__entity;
    }
    public static unsafe void ViewerEntitySetViewAnimation(GAME.ViewerEntity* c, bool viewAnimation)
    {
        *(bool*)((nint)c + 353) = viewAnimation;
    }
    public static unsafe void ViewerEntitySetFlag(GAME.ViewerEntity* c, bool value)
    {
        *(bool*)((nint)c + 312) = value;
    }
    /// <summary>
    /// The gizmo is embedded in the entity at offset 356, so its address is returned rather than a
    /// stored pointer. The FFD methods below all forward to this embedded object.
    /// </summary>
    public static unsafe GAME.FFDGizmo* ViewerEntityGetFFDGizmo(GAME.ViewerEntity* c)
    {
        return ((GAME.FFDGizmo*)((nint)c + 356));
    }
    public static unsafe void ViewerEntityUpdateFFDExtent(GAME.ViewerEntity* c)
    {
        FFDGizmoUpdate((GAME.FFDGizmo*)((nint)c + 356));
    }
    public static unsafe GAME.Vec3* ViewerEntityGetFFDPoint(GAME.ViewerEntity* c, GAME.Vec3* __result, int index)
    {
        FFDGizmoGetControlPoint((GAME.FFDGizmo*)((nint)c + 356),__result,index);
        return __result;
    }
    public static unsafe void ViewerEntitySetFFDPoint(GAME.ViewerEntity* c, int index, GAME.Vec3* value)
    {
        FFDGizmoSetControlPoint((GAME.FFDGizmo*)((nint)c + 356),index,value);
    }
    public static unsafe void ViewerEntitySetFFDPointNormalized(GAME.ViewerEntity* c, int index, GAME.Vec3* value)
    {
        FFDGizmoSetControlPointNormalized((GAME.FFDGizmo*)((nint)c + 356),index,value);
    }
    /// <summary>
    /// Unlike the embedded gizmo and pose, the mesh at 316 and the animation at 320 are stored
    /// pointers and are loaded here.
    /// </summary>
    public static unsafe GAME.GraphicsMesh* ViewerEntityGetMesh(GAME.ViewerEntity* c)
    {
        return *((GAME.GraphicsMesh**)((nint)c + 316));
    }
    public static unsafe GAME.GraphicsAnim* ViewerEntityGetAnim(GAME.ViewerEntity* c)
    {
        return *((GAME.GraphicsAnim**)((nint)c + 320));
    }
    /// <summary>
    /// A previously set animation is released through the engine's graphics system before the new
    /// pointer is stored. Passing null releases the old animation and leaves the slot empty.
    /// </summary>
    public static unsafe void ViewerEntitySetAnim(GAME.ViewerEntity* c, GAME.GraphicsAnim* animation)
    {
        GAME.GraphicsAnim* __previous = *((GAME.GraphicsAnim**)((nint)c + 320));
        if(__previous != null)
        {
            GraphicsSystemReleaseAnim((GAME.GraphicsSystem*)EngineGetGraphicsSystem((uint*)(int)*(uint*)__imp_gEngine),(uint)__previous);
            *((GAME.GraphicsAnim**)((nint)c + 320)) = null;
        }
        *((GAME.GraphicsAnim**)((nint)c + 320)) = animation;
    }
    /// <summary>
    /// The pose is embedded at offset 324, so its address is returned.
    /// </summary>
    public static unsafe GAME.SkeletalPose* ViewerEntityGetPose(GAME.ViewerEntity* c)
    {
        return ((GAME.SkeletalPose*)((nint)c + 324));
    }
    /// <summary>
    /// Only stores the pointer at offset 336; nothing is released here.
    /// </summary>
    public static unsafe void ViewerEntitySetMIFManager(GAME.ViewerEntity* c, GAME.MIFManager* attachPointManager)
    {
        *((GAME.MIFManager**)((nint)c + 336)) = attachPointManager;
    }
    /// <summary>
    /// Order of steps: refresh the gizmo when the byte at 354 is set, then run the base
    /// EntityRender. The embedded renderable is submitted only when a mesh pointer is set at 316.
    /// </summary>
    public static unsafe void ViewerEntityRender(GAME.ViewerEntity* c, GAME.GraphicsSceneRenderer* renderer, GAME.Frustum* frustum)
    {
        if(*(bool*)((nint)c + 354))
        {
            FFDGizmoUpdate((GAME.FFDGizmo*)((nint)c + 356));
        }
        EntityRender((GAME.Entity*)c,renderer,frustum);
        if(*((GAME.GraphicsMesh**)((nint)c + 316)) != null)
        {
            // The renderable embedded at offset 340 goes to the renderer with the entity's
            // transform from EntityGetWorldTransform.
            GraphicsSceneRendererSubmit(renderer,(GAME.GraphicsRenderable*)((nint)c + 340),EntityGetWorldTransform((GAME.Entity*)c));
        }
    }
    /// <summary>
    /// There is no bounds check; __n is added directly to the start pointer held in the first word.
    /// </summary>
    public static unsafe uint* UIntVectorAt(_STL.UIntVectorVal* c, uint __n)
    {
        return *((uint**)c) + __n;
    }
    public static unsafe uint* UIntVectorBegin(_STL.UIntVectorVal* c)
    {
        return *((uint**)c);
    }
    /// <summary>
    /// Deletes the object and nulls the caller's pointer, so a second call on the same pointer does
    /// nothing.
    /// </summary>
    public static unsafe void CoordsSafeDelete(GAME.Coords** pointer)
    {
        GAME.Coords* __coords = *pointer;
        if(__coords != null)
        {
            CoordsDelete((uint)__coords);
            *pointer = null;
        }
    }
    /// <summary>
    /// Returns true for any interface.
    /// </summary>
    public static unsafe bool azn(GAME.ViewerEntityRenderInterface* c)
    {
        return true;
    }
    /// <summary>
    /// Binds the entity at offset 8 and clears the override shader slot at offset 4, so GetShader
    /// falls back to the mesh's own shaders.
    /// </summary>
    public static unsafe void ViewerEntityRenderInterfaceSetEntity(GAME.ViewerEntityRenderInterface* c, GAME.ViewerEntity* entity)
    {
        *((GAME.ViewerEntity**)((nint)c + 8)) = entity;
        *((uint*)((nint)c + 4)) = 0;
    }
    /// <summary>
    /// The pass count is the mesh's face-set count; style and generationId do not affect it.
    /// </summary>
    public static unsafe int ViewerEntityRenderInterfaceGetNumPasses(GAME.ViewerEntityRenderInterface* c, GAME.Name* style, int generationId)
    {
        return (int)GraphicsMeshGetNumFaceSets(ViewerEntityGetMesh(*((GAME.ViewerEntity**)((nint)c + 8))));
    }
    public static unsafe GAME.ABBox* ViewerEntityRenderInterfaceGetBounds(GAME.ViewerEntityRenderInterface* c)
    {
        return GraphicsMeshGetBounds(ViewerEntityGetMesh(*((GAME.ViewerEntity**)((nint)c + 8))));
    }
    /// <summary>
    /// Each pass maps to a face set, whose first word picks a mesh shader slot; that shader's sort
    /// key for the style is returned. The result is 0 when there is no mesh, the pass is out of
    /// range, there is no shader, or the style lookup returns uint.MaxValue. Casting pass to uint
    /// turns a negative pass such as -1 into 4294967295, so the same range test rejects it.
    /// </summary>
    public static unsafe int ViewerEntityRenderInterfaceGetSortKey(GAME.ViewerEntityRenderInterface* c, int pass, GAME.Name* style, int generationId)
    {
        GAME.GraphicsMesh* __mesh = ViewerEntityGetMesh(*((GAME.ViewerEntity**)((nint)c + 8)));
        if(__mesh != null && (uint)pass < GraphicsMeshGetNumFaceSets(__mesh))
        {
            GAME.GraphicsMesh.FaceSet* pfec = GraphicsMeshGetFaceSet(__mesh,(uint)pass);
            GAME.GraphicsShader2* psh = *((GAME.GraphicsShader2**)GraphicsMeshGetShaderSlot(__mesh,*((uint*)pfec)));
            uint id;
            if(!(psh != null && (id = GraphicsShader2FindStyle(psh,style)) != uint.MaxValue))
            {
                return 0;
            }
            return (int)GraphicsShader2GetStyleSortKey(psh,id);
        }
        return 0;
    }
    /// <summary>
    /// An override shader at offset 4 wins. Otherwise the lookup matches GetSortKey's but skips its
    /// mesh and pass checks, so without an override the entity needs a mesh and an in-range pass.
    /// </summary>
    public static unsafe GAME.GraphicsShader2* ViewerEntityRenderInterfaceGetShader(GAME.ViewerEntityRenderInterface* c, int pass, GAME.Name* renderStyle)
    {
        GAME.GraphicsShader2* __shader;
        GAME.GraphicsMesh* __mesh = ViewerEntityGetMesh(*((GAME.ViewerEntity**)((nint)c + 8)));
        if((__shader = *((GAME.GraphicsShader2**)((nint)c + 4))) != null)
        {
            return __shader;
        }
        GAME.GraphicsMesh.FaceSet* pfec = GraphicsMeshGetFaceSet(__mesh,(uint)pass);
        return *((GAME.GraphicsShader2**)GraphicsMeshGetShaderSlot(__mesh,*((uint*)pfec)));
    }
    /// <summary>
    /// Returns renderStyle unchanged for every pass and light.
    /// </summary>
    public static unsafe GAME.Name* ViewerEntityRenderInterfaceGetLightStyle(GAME.ViewerEntityRenderInterface* c, int pass, GAME.Name* renderStyle, int generationId, GAME.GraphicsLight* pLight)
    {
        return renderStyle;
    }
    /// <summary>
    /// Passes the override slot's value to the graphics system for release, then zeroes the slot so
    /// GetShader stops returning it.
    /// </summary>
    public static unsafe void ViewerEntityRenderInterfaceReleaseShader(GAME.ViewerEntityRenderInterface* c)
    {
        GraphicsSystemReleaseShader((GAME.GraphicsSystem*)EngineGetGraphicsSystem((uint*)(int)*(uint*)__imp_gEngine),*((uint*)((nint)c + 4)));
        *((uint*)((nint)c + 4)) = 0;
    }
    /// <summary>
    /// Supplies no texture for any pass.
    /// </summary>
    public static unsafe GAME.GraphicsTexture* ViewerEntityRenderInterfaceGetTexture(GAME.ViewerEntityRenderInterface* c, int pass, GAME.Name* renderStyle)
    {
        return null;
    }
    /// <summary>
    /// Stores 30 degrees, converted by DegreesToRadians, in the static field.
    /// ReinitThirtyDegreesInRadians repeats the same assignment.
    /// </summary>
    public static void InitThirtyDegreesInRadians()
    {
        ThirtyDegreesInRadians = DegreesToRadians(30f);
    }
    public static unsafe int WinMain(HINSTANCE__* hInstance, HINSTANCE__* hPrevInstance, sbyte* lpCmdLine, int nCmdShow)
    {
        // Windows Forms needs a single-threaded apartment. This must be set before the form is
        // created and Application.Run starts the message loop. Mono refuses the setter on a running
        // thread even when Main's [STAThread] has already made it STA.
        if (System.Threading.Thread.CurrentThread.GetApartmentState() != System.Threading.ApartmentState.STA)
        {
            System.Threading.Thread.CurrentThread.ApartmentState = System.Threading.ApartmentState.STA;
        }
        // Application.Run blocks until the form closes, after which WinMain returns 0.
        System.Windows.Forms.Application.Run(new Viewer.ViewerForm());
        return 0;
    }
    public static unsafe _STL.basic_string* StringAdjacentFind(_STL.basic_string* __first, _STL.basic_string* __last)
    {
        // Passes a default functor; StringAdjacentFindPred does the comparison inline.
        return StringAdjacentFindPred(__first,__last,default(_STL.StringEqualToFunctor));
    }
    public static unsafe _STL.StringEqualToFunctor* StringEqualToFunctorConstruct(_STL.StringEqualToFunctor* c, _STL.basic_string* __unnamed000)
    {
        return c;
    }
    /// <summary>
    /// Returns the first of two neighbouring 12-byte elements with equal length (StringSize) and equal
    /// contents (CharTraitsCompare), or __last when there is no such pair or the range is empty.
    /// </summary>
    public static unsafe _STL.basic_string* StringAdjacentFindPred(_STL.basic_string* __first, _STL.basic_string* __last, _STL.StringEqualToFunctor __binary_pred)
    {
        if(__first == __last)
        {
            return __last;
        }
        _STL.basic_string* __next = (_STL.basic_string*)((nint)__first + 12);
        while(__next != __last)
        {
            if((StringSize(__first) == StringSize(__next)) && (CharTraitsCompare(StringData(__first),StringData(__next),StringSize(__first)) == 0))
            {
                return __first;
            }
            __first = __next;
            __next = (_STL.basic_string*)((nint)__next + 12);
        }
        return __last;
    }
    /// <summary>
    /// Copies [__first, __last) into __result, keeping only the first of each run of equal
    /// neighbours. Each element is compared with the last one copied, not with its predecessor in
    /// the input. The first element is copied unconditionally, so the range must be non-empty.
    /// Example: a, a, b, b, a yields a, b, a and returns __result + 36 bytes.
    /// </summary>
    public static unsafe _STL.basic_string* StringUniqueCopy(_STL.basic_string* __first, _STL.basic_string* __last, _STL.basic_string* __result, _STL.StringEqualToFunctor __binary_pred, _STL.forward_iterator_tag* __unnamed004)
    {
        StringCopyConstruct(__result,__first);
        __first = (_STL.basic_string*)((nint)__first + 12);
        if(__first != __last)
        {
            do
            {
                // Equality means equal size followed by equal contents, the same test
                // StringAdjacentFindPred uses.
                bool __equal = (StringSize(__result) == StringSize(__first)) && (CharTraitsCompare(StringData(__result),StringData(__first),StringSize(__result)) == 0);
                if(!__equal)
                {
                    __result = (_STL.basic_string*)((nint)__result + 12);
                    StringCopyConstruct(__result,__first);
                }
                __first = (_STL.basic_string*)((nint)__first + 12);
            } while(__first != __last);
        }
        return (_STL.basic_string*)((nint)__result + 12);
    }
    /// <summary>
    /// Delegates to StringEquals.
    /// </summary>
    public static unsafe bool StringEqualTo(_STL.StringEqualToFunctor* c, _STL.basic_string* __x, _STL.basic_string* __y)
    {
        return StringEquals(__x,__y);
    }
    /// <summary>
    /// Recomputes the same value as InitThirtyDegreesInRadians.
    /// </summary>
    public static void ReinitThirtyDegreesInRadians()
    {
        ThirtyDegreesInRadians = DegreesToRadians(30f);
    }
    /// <summary>
    /// The frontend's first 4 bytes hold a GCHandle value. It is turned back into the handle, and
    /// the handle's target, cast to ViewerForm, receives the notification. If no form has been
    /// assigned, Target is null and the call throws NullReferenceException.
    /// </summary>
    public static unsafe void ViewerFrontendOnAttachPointSelectionChanged(Viewer.ViewerFrontend* c)
    {
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)new System.IntPtr(*((int*)c));
        ((Viewer.ViewerForm)handle.Target).OnAttachPointSelectionChanged();
    }
    /// <summary>
    /// The native object holds a GCHandle in its first 4 bytes. The handle is allocated with no
    /// target, and ViewerFormHandleAssign sets the form on it later.
    /// </summary>
    public static unsafe ViewerFormHandle* ViewerFormHandleConstruct(ViewerFormHandle* c)
    {
        System.Runtime.InteropServices.GCHandle handle = System.Runtime.InteropServices.GCHandle.Alloc((object)null);
        *((int*)c) = ((System.IntPtr)handle).ToInt32();
        return c;
    }
    /// <summary>
    /// Frees the handle and zeroes the stored value. After this the other ViewerFormHandle methods
    /// must not be used on the object until it is constructed again.
    /// </summary>
    public static unsafe void ViewerFormHandleDestruct(ViewerFormHandle* c)
    {
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)new System.IntPtr(*((int*)c));
        handle.Free();
        *((int*)c) = 0;
    }
    /// <summary>
    /// Sets the target on the existing handle, so the stored handle value does not change. The form
    /// stays reachable through the handle until it is freed.
    /// </summary>
    public static unsafe ViewerFormHandle* ViewerFormHandleAssign(ViewerFormHandle* c, Viewer.ViewerForm t)
    {
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)new System.IntPtr(*((int*)c));
        handle.Target = t;
        return c;
    }
    /// <summary>
    /// Returns null until ViewerFormHandleAssign has set a form.
    /// </summary>
    public static unsafe Viewer.ViewerForm ViewerFormHandleGetTarget(ViewerFormHandle* c)
    {
        System.Runtime.InteropServices.GCHandle handle = (System.Runtime.InteropServices.GCHandle)new System.IntPtr(*((int*)c));
        return (Viewer.ViewerForm)handle.Target;
    }
    /// <summary>
    /// Copies the bytes of [__first, __last) so they end at __result, i.e. into [__result - count,
    /// __result), and returns memmove's destination, which is the new start. Example: 8 bytes
    /// copied to end at r land at r-8, and r-8 is returned. An empty or reversed range returns
    /// __result.
    /// </summary>
    public static unsafe void* CopyBackwardBytes(void* __first, void* __last, void* __result)
    {
        int __count;
        if((__count = (int)((nint)__last - (nint)__first)) > 0)
        {
            return memmove((void*)((nint)__result - __count),__first,(uint)__count);
        }
        else
        {
            return __result;
        }
    }
    public static unsafe void ViewerSceneFindVisibleRegions(GAME.ViewerScene* c, _STL.RegionVector* regions, GAME.Region* startRegion, GAME.Frustum* frustum)
    {
    }
    /// <summary>
    /// The vector is three pointers: start at 0, finish at 4 and end of storage at 8, matching the
    /// write order in EntityPtrVectorSetPointers.
    /// </summary>
    public static unsafe GAME.Entity** EntityPtrVectorBegin(_STL.EntityPtrVector* c)
    {
        return *((GAME.Entity***)c);
    }
    public static unsafe GAME.Entity** EntityPtrVectorEnd(_STL.EntityPtrVector* c)
    {
        return *((GAME.Entity***)((nint)c + 4));
    }
    /// <summary>
    /// Same read as EntityPtrVectorEnd.
    /// </summary>
    public static unsafe GAME.Entity** EntityPtrVectorConstEnd(_STL.EntityPtrVector* c)
    {
        return *((GAME.Entity***)((nint)c + 4));
    }
    /// <summary>
    /// (finish - start) in bytes, shifted right by 2, so 12 bytes gives 3 entries.
    /// </summary>
    public static unsafe uint EntityPtrVectorSize(_STL.EntityPtrVector* c)
    {
        return (uint)(*((int*)((nint)c + 4)) - *((int*)c) >> 2);
    }
    /// <summary>
    /// Frees the whole capacity from start to end of storage, not just the used part. The byte
    /// count is rounded down to a multiple of 4 by &gt;&gt; 2 &lt;&lt; 2. A null start means
    /// nothing was allocated.
    /// </summary>
    public static unsafe void EntityPtrVectorBaseDestruct(_STL.EntityPtrVector* c)
    {
        GAME.Entity** __start = *(GAME.Entity***)c;
        if(__start != null)
        {
            Deallocate((void*)__start,(uint)((*((nint*)((nint)c + 8)) - (nint)__start) >> 2 << 2));
        }
    }
    public static unsafe void EntityPtrVectorSetPointers(_STL.EntityPtrVector* c, GAME.Entity** __s, GAME.Entity** __f, GAME.Entity** __e)
    {
        *((GAME.Entity***)c) = __s;
        *((GAME.Entity***)((nint)c + 4)) = __f;
        *((GAME.Entity***)((nint)c + 8)) = __e;
    }
    /// <summary>
    /// Each entity pointer takes 4 bytes, so __n &lt;&lt; 2 bytes are freed. A null pointer is
    /// skipped.
    /// </summary>
    public static unsafe void EntityPtrAllocatorDeallocate(_STL.EntityPtrAllocator* c, GAME.Entity** __p, uint __n)
    {
        if(__p != null)
        {
            Deallocate((void*)__p,__n << 2);
        }
    }
    /// <summary>
    /// Copies the pointer value into the slot only when the slot address is non-null.
    /// </summary>
    public static unsafe void EntityPtrConstruct(GAME.Entity** __p, GAME.Entity** __val)
    {
        if(__p != null)
        {
            *((GAME.Entity***)__p) = *((GAME.Entity***)__val);
        }
    }
    /// <summary>
    /// Writes __n copies of *__val, 4 bytes apart, and returns one past the last slot written. With
    /// __n = 0 it returns __first unchanged.
    /// </summary>
    public static unsafe GAME.Entity** EntityPtrUninitializedFillN(GAME.Entity** __first, uint __n, GAME.Entity** __val)
    {
        if(__n != 0)
        {
            do
            {
                *((GAME.Entity***)__first) = *((GAME.Entity***)__val);
                __first = (GAME.Entity**)((nint)__first + 4);
                --__n;
            } while(__n != 0);
        }
        return __first;
    }
    public static unsafe void EntityPtrDestroyRange(GAME.Entity** __first, GAME.Entity** __last)
    {
    }
    public static unsafe void EntityPtrDestroyRangeTyped(GAME.Entity** __first, GAME.Entity** __last, GAME.Entity** __unnamed002)
    {
    }
    public static unsafe void EntityPtrDestroyRangeTrivial(GAME.Entity** __unnamed000, GAME.Entity** __unnamed001, _STL.__true_type* __unnamed002)
    {
    }
    /// <summary>
    /// The byte difference divided by 4 (&gt;&gt; 2) gives the pointer count.
    /// </summary>
    public static unsafe int EntityPtrDistance(GAME.Entity*** __first, GAME.Entity*** __last)
    {
        return *((int*)__last) - *((int*)__first) >> 2;
    }
}
