// Stand-in for the C++ runtime and the STLport library that were linked into the program:
// operator new/delete, memmove, floor, and the basic_string, vector, sort, rb-tree (the sound
// map) and hashtable pieces the viewer's code calls but does not hold. Written from its callers
// in src/: the types keep the 32-bit layouts the code walks (4-byte pointers, 12-byte vectors and
// strings, 92-byte sound map nodes) and carry only the fields the callers use.
using System;
using System.Runtime.InteropServices;
using System.Text;
using _STL;
using static System.Runtime.InteropServices.LayoutKind;
using EditorAttachPoint = GAME.MIFManager.EditorAttachPoint;

namespace _STL {
	// Tags, allocators and function objects: empty.
	public struct __true_type {} public struct __false_type {} public struct random_access_iterator_tag {} public struct forward_iterator_tag {}
	public struct UIntAllocator {} public struct StringAllocator {} public struct StringLessFunctor {} public struct EditorAttachPointAllocator {} public struct RigidBodyDescriptionAllocator {} public struct JointDescriptionAllocator {} public struct CreateEntityAllocator {}
	public struct AttachedEntityAllocator {} public struct NameAllocator {} public struct UIntEqualToFunctor {} public struct UIntObjectSelectFirst {} public struct BitVectorAllocator {} public struct Vec3StorageAllocator {} public struct SoundPairAllocator {}
	public struct IntLessFunctor {} public struct GraphicsLightAllocator {} public struct TileNodeAllocator {} public struct SoundNodeAllocator {} public struct IntSoundSelectFirst {} public struct TileTreeValue {} public struct ObjectHashNodeAllocator {}
	public struct UIntLessFunctor {} public struct StringEqualToFunctor {} public struct EntityPtrAllocator {} public struct hash_uint {} public struct bool_allocator {} public struct PairAllocator {}
	public struct CharAllocator {} public struct RenderableEntryAllocator {} public struct Vec3Allocator {}

	// basic_string<char>: the buffer always holds a terminating 0 after the characters.
	public unsafe struct basic_string { public sbyte* _M_start, _M_finish, _M_end_of_storage; }

	// Vectors {start, finish, end of storage}, typed by element.
	public unsafe struct UIntVectorVal { public uint* __start, __finish, __end_of_storage; }
	public unsafe struct UIntVectorBase { public uint* __start, __finish, __end_of_storage; }
	public unsafe struct StringVectorVal { public basic_string* __start, __finish, __end_of_storage; }
	public unsafe struct StringVectorBase { public basic_string* __start, __finish, __end_of_storage; }
	public unsafe struct AttachedEntityVectorVal { public GAME.AttachedEntity* __start, __finish, __end_of_storage; }
	public unsafe struct AttachedEntityVectorBase { public GAME.AttachedEntity* __start, __finish, __end_of_storage; }
	public unsafe struct FusedBoneVectorVal { public GAME.FusedBone* __start, __finish, __end_of_storage; }
	public unsafe struct FusedBoneVectorBase { public GAME.FusedBone* __start, __finish, __end_of_storage; }
	public unsafe struct RigidBodyDescriptionVector { public GAME.RigidBodyDescription* __start, __finish, __end_of_storage; }
	public unsafe struct RigidBodyDescriptionVectorBase { public GAME.RigidBodyDescription* __start, __finish, __end_of_storage; }
	public unsafe struct JointDescriptionVector { public GAME.JointDescription* __start, __finish, __end_of_storage; }
	public unsafe struct JointDescriptionVectorBase { public GAME.JointDescription* __start, __finish, __end_of_storage; }
	public unsafe struct EditorAttachPointVector { public EditorAttachPoint* __start, __finish, __end_of_storage; }
	public unsafe struct EditorAttachPointVectorBase { public EditorAttachPoint* __start, __finish, __end_of_storage; }
	public unsafe struct NameVectorVal { public GAME.Name* __start, __finish, __end_of_storage; }
	public unsafe struct NameVectorBase { public GAME.Name* __start, __finish, __end_of_storage; }
	public unsafe struct CreateEntityVector { public GAME.CreateEntity* __start, __finish, __end_of_storage; }
	public unsafe struct HashBucketVector { public ObjectHashNode** __start, __finish, __end_of_storage; }
	[StructLayout(Explicit, Size = 12)] public struct EntityPtrVector {}
	[StructLayout(Explicit, Size = 12)] public struct RegionVector {}
	[StructLayout(Explicit, Size = 12)] public struct TileVector {}
	public unsafe struct ObjectVector { public GAME.Object** start, finish, endOfStorage; }
	public unsafe struct Vec3Vector { public GAME.Vec3* start, finish, endOfStorage; }
	public unsafe struct Vec3VectorBase { public GAME.Vec3* start, finish; public Vec3AllocProxy endOfStorage; }
	public unsafe struct RenderableEntryVectorBase { public void* start, finish, endOfStorage; }
	public unsafe struct RenderableEntryVectorVal { public void* start, finish, endOfStorage; }
	public unsafe struct TriMeshVectorBase { public void* start, finish, endOfStorage; }
	public unsafe struct TriMeshVectorVal { public void* start, finish, endOfStorage; }

	// Allocator proxies (a vector's end of storage) and node holders: one pointer.
	public unsafe struct UIntAllocProxy { public uint* _M_data; }
	public unsafe struct StringAllocProxy { public basic_string* __start; }
	public unsafe struct RigidBodyDescriptionAllocProxy { public GAME.RigidBodyDescription* _M_data; }
	public unsafe struct JointDescriptionAllocProxy { public GAME.JointDescription* _M_data; }
	public unsafe struct EditorAttachPointAllocProxy { public EditorAttachPoint* _M_data; }
	public unsafe struct Vec3StorageAllocProxy { public GAME.Vec3* _M_data; }
	public unsafe struct IntSoundNodeAllocProxy { public IntSoundTreeNode* _M_data; }
	public unsafe struct Vec3AllocProxy { public GAME.Vec3* _M_data; }
	public unsafe struct TileHolder { public void* _M_data; }
	public unsafe struct SoundNodeHolder { public void* _M_data; }
	[StructLayout(Explicit, Size = 4)] public struct BuildingAllocProxy {}
	[StructLayout(Explicit, Size = 4)] public struct TileAllocProxy {}
	[StructLayout(Explicit, Size = 4)] public struct TriMeshAllocProxy {}
	[StructLayout(Explicit, Size = 4)] public struct RenderableEntryAllocProxy {}

	// bit_vector and its iterators: 32 bits a word.
	public unsafe struct _Bit_reference { public uint* p; public uint mask; }
	public unsafe struct _Bit_iterator_base { public uint* p; public uint offset; }
	public unsafe struct _Bit_iterator { public uint* p; public uint offset; }
	public unsafe struct _Bit_const_iterator { public uint* p; public uint offset; }
	public unsafe struct BitIterator { public uint* p; public uint offset; }
	public unsafe struct BitConstIterator { public uint* p; public uint offset; }
	public unsafe struct _Bvector_base { public _Bit_iterator start, finish; public uint* endOfStorage; }
	public unsafe struct bit_vector { public _Bit_iterator start, finish; public uint* endOfStorage; }

	// map<int, SoundDescriptor>: a header node {parent = root, left = leftmost, right = rightmost}.
	[StructLayout(Explicit, Size = 16)] public struct _Rb_tree_node_base {}
	public unsafe struct _Rb_tree_base_iterator { public _Rb_tree_node_base* _Node; }
	public struct IntSoundPair { public int first; public GAME.SoundDescriptor second; }
	public struct ConstIntSoundPair { public int first; public GAME.SoundDescriptor second; }
	public struct GuidSoundPair { public int first; public GAME.SoundDescriptor second; }
	public struct ConstGuidSoundPair { public int first; public GAME.SoundDescriptor second; }
	[StructLayout(Explicit, Size = 92)] public unsafe struct SoundTreeNode {
		[FieldOffset(4)] public SoundTreeNode* _M_parent;
		[FieldOffset(8)] public SoundTreeNode* _M_left; [FieldOffset(12)] public SoundTreeNode* _M_right;
		[FieldOffset(16)] public ConstGuidSoundPair _M_value_field;
	}
	[StructLayout(Explicit, Size = 92)] public struct IntSoundTreeNode {}
	[StructLayout(Explicit, Size = 68)] public struct TileTreeNode {}
	[StructLayout(Explicit, Size = 12)] public unsafe struct SoundTree { [FieldOffset(0)] public SoundTreeNode* _M_header; [FieldOffset(4)] public uint _M_node_count; }
	[StructLayout(Explicit, Size = 12)] public struct IntSoundTree {}
	[StructLayout(Explicit, Size = 12)] public struct TileTree {}
	public struct SoundMap { public SoundTree _M_t; }
	public unsafe struct SoundMapIterator { public SoundTreeNode* _M_node; }
	public unsafe struct SoundMapConstIterator { public SoundTreeNode* _M_node; }
	public struct SoundMapInsertResult { public SoundMapIterator first; public bool second; }
	[StructLayout(Explicit, Size = 4)] public struct IntSoundMapIterator {}
	[StructLayout(Explicit, Size = 4)] public struct IntSoundMapConstIterator {}
	[StructLayout(Explicit, Size = 8)] public struct IntSoundMapInsertResult {}

	// hash_map<uint, Object*>: buckets of singly linked 12-byte nodes.
	public unsafe struct UIntObjectPair { public uint first; public GAME.Object* second; }
	public unsafe struct ObjectHashNode { public ObjectHashNode* _M_next; public UIntObjectPair _M_val; }
	[StructLayout(Explicit, Size = 8)] public struct ObjectHashIterator {}
	[StructLayout(Explicit, Size = 8)] public struct ObjectHashConstIterator {}
	public struct ObjectHashInsertResult { public ObjectHashIterator first; public bool second; }
	[StructLayout(Explicit, Size = 20)] public struct ObjectHashTable { [FieldOffset(4)] public HashBucketVector _M_buckets; [FieldOffset(16)] public uint _M_num_elements; }
	[StructLayout(Explicit, Size = 20)] public struct ObjectHashMap {}
}

namespace mem {
	[StructLayout(Explicit, Size = 12)] public struct UIntVector {}
	[StructLayout(Explicit, Size = 12)] public struct FusedBoneVector {}
	[StructLayout(Explicit, Size = 12)] public struct BuildingVector {}
	public unsafe struct StringVector { public basic_string* __start, __finish, __end_of_storage; }
	public unsafe struct NameVector { public byte* __start, __finish, __end_of_storage; }
	public unsafe struct AttachedEntityVector { public GAME.AttachedEntity* __start, __finish, __end_of_storage; }
	public unsafe struct RenderableEntryVector { public void* start, finish, endOfStorage; }
	public unsafe struct TriMeshVector { public void* start, finish, endOfStorage; }
}

namespace GAME {
	// A sound of the engine's sound map: its file name, then plain data.
	[StructLayout(Explicit, Size = 72)] public unsafe partial struct SoundDescriptor { [FieldOffset(0)] public basic_string name; }
	public unsafe partial struct Object {}
	[StructLayout(Explicit, Size = 12)] public unsafe partial struct GameStringVector {}   // a vector of strings
}

internal unsafe partial class Module {
	public const float Pi = 3.14159265f, Epsilon = 0.0001f;
	public static float ThirtyDegreesInRadians;
	public static float DegreesToRadians(float degrees) => degrees * (Pi / 180f);

	// ---- C runtime ----
	public static void* Allocate(uint n) {
		// Unlike operator new and malloc, which leave fresh memory uninitialized, every block from
		// here comes back zero-filled, and StringInit relies on that for its terminating 0.
		byte* p = (byte*)Marshal.AllocHGlobal((int)n);
		for (uint i = 0; i < n; i++) p[i] = 0;
		return p;
	}
	/// <summary>
	/// The size n is not used. Marshal.FreeHGlobal releases the whole block no matter what n says.
	/// </summary>
	public static void Deallocate(void* p, uint n) { Marshal.FreeHGlobal((IntPtr)p); }
	public static void* @new(uint n) => Allocate(n);
	public static void delete(void* p) { if (p != null) Marshal.FreeHGlobal((IntPtr)p); }
	public static void CoordsDelete(uint p) { delete((void*)p); }
	// Copies n bytes; the ranges may overlap (Mono's Buffer.MemoryCopy copies forward only).
	public static void* memmove(void* dst, void* src, uint n) {
		byte* d = (byte*)dst, s = (byte*)src;
		if (d < s) for (uint i = 0; i < n; i++) d[i] = s[i];
		else while (n-- > 0) d[n] = s[n];
		return dst;
	}
	public static double floor(double x) => Math.Floor(x);

	// ---- basic_string ----
	public static uint StringSize(basic_string* s) => (uint)(s->_M_finish - s->_M_start);
	public static sbyte* StringData(basic_string* s) => s->_M_start;
	public static sbyte* StringEnd(basic_string* s) => s->_M_finish;
	// char_traits compare: bytes as unsigned, like memcmp.
	public static int CharTraitsCompare(sbyte* a, sbyte* b, uint n) {
		for (uint i = 0; i < n; i++) if (a[i] != b[i]) return (byte)a[i] - (byte)b[i];
		return 0;
	}
	// Lexicographic compare of [f1, l1) and [f2, l2): a prefix sorts first.
	public static int StringCompareRanges(sbyte* f1, sbyte* l1, sbyte* f2, sbyte* l2) {
		uint n1 = (uint)(l1 - f1), n2 = (uint)(l2 - f2);
		int r = CharTraitsCompare(f1, f2, n1 < n2 ? n1 : n2);
		return r != 0 ? r : n1 < n2 ? -1 : n1 > n2 ? 1 : 0;
	}
	public static bool StringEquals(basic_string* a, basic_string* b) {
		return StringSize(a) == StringSize(b) && CharTraitsCompare(a->_M_start, b->_M_start, StringSize(a)) == 0;
	}
	// Constructs s holding the n characters at p.
	static basic_string* StringInit(basic_string* s, sbyte* p, uint n) {
		s->_M_start = (sbyte*)Allocate(n + 1);   // zero-filled: the terminator is in place
		memmove(s->_M_start, p, n);
		s->_M_finish = s->_M_start + n;
		s->_M_end_of_storage = s->_M_finish + 1;
		return s;
	}
	public static basic_string* StringConstruct(basic_string* s, string value) {
		byte[] b = Encoding.UTF8.GetBytes(value);
		fixed (byte* p = b) return StringInit(s, (sbyte*)p, (uint)b.Length);
	}
	/// <summary>The .NET string of a basic_string ("" for a zeroed one).</summary>
	public static string StringValue(basic_string* s) => s->_M_start == null ? "" : new string(s->_M_start, 0, (int)StringSize(s), Encoding.UTF8);
	public static basic_string* StringDefaultConstruct(basic_string* s) => StringInit(s, null, 0);
	public static basic_string* StringCopyConstruct(basic_string* s, basic_string* other) => StringInit(s, other->_M_start, StringSize(other));
	public static void StringSwapBuffers(basic_string* a, basic_string* b) { var t = *a; *a = *b; *b = t; }
	public static void StringDestruct(basic_string* s) {
		// Unlike a C++ string destructor, this also nulls the three pointers. A second destruct of
		// the same string therefore frees nothing, and StringValue then gives an empty string.
		if (s->_M_start != null) Deallocate(s->_M_start, (uint)(s->_M_end_of_storage - s->_M_start));
		s->_M_start = s->_M_finish = s->_M_end_of_storage = null;
	}

	// ---- vectors ----
	// vector<uint> operator=: reallocates only when other does not fit.
	public static UIntVectorVal* UIntVectorValAssign(UIntVectorVal* c, UIntVectorVal* other) {
		if (c == other) return c;
		uint n = UIntVectorValSize(other);
		if (n > (uint)(c->__end_of_storage - c->__start)) {
			uint* p = (uint*)Allocate(n * 4);
			UIntVectorValDestruct(c);
			c->__start = p;
			c->__end_of_storage = p + n;
		}
		memmove(c->__start, other->__start, n * 4);
		c->__finish = c->__start + n;
		return c;
	}
	public static void StringVectorValDestruct(StringVectorVal* c) { DestroyStringRange(c->__start, c->__finish); StringVectorBaseDestruct((StringVectorBase*)c); }
	// vector<EditorAttachPoint> erase(first, last): moves the tail down and destroys what is left over.
	public static EditorAttachPoint* EditorAttachPointVectorErase(EditorAttachPointVector* c, EditorAttachPoint* first, EditorAttachPoint* last) {
		byte* dst = (byte*)first, src = (byte*)last, end = (byte*)c->__finish;
		for (; src != end; src += 120, dst += 120) EditorAttachPointAssign((EditorAttachPoint*)dst, (EditorAttachPoint*)src);
		for (byte* p = dst; p != end; p += 120) EditorAttachPointDestruct((EditorAttachPoint*)p);
		c->__finish = (EditorAttachPoint*)dst;
		return first;
	}
	// vector<FusedBone> destructor.
	public static void FusedBoneVectorValDestruct(FusedBoneVectorVal* c) { DestructNamePairs(c->__start, c->__finish, 76); FusedBoneVectorBaseDestruct((FusedBoneVectorBase*)c); }
	// Destroys the two names (strings at 0 and 12) of each element of [p, end).
	static void DestructNamePairs(void* p, void* end, int size) {
		for (byte* e = (byte*)p; e != end; e += size) { StringDestruct((basic_string*)e); StringDestruct((basic_string*)(e + 12)); }
	}
	public static void AttachedEntityVectorValDestruct(AttachedEntityVectorVal* c) {
		for (byte* p = (byte*)c->__start; p != (byte*)c->__finish; p += 16) AttachedEntityDestruct((GAME.AttachedEntity*)p);
		AttachedEntityVectorBaseDestruct((AttachedEntityVectorBase*)c);
	}
	// vector<AttachedEntity> operator=: {string name, Entity* at 12} per 16-byte element.
	public static AttachedEntityVectorVal* AttachedEntityVectorValAssign(AttachedEntityVectorVal* c, AttachedEntityVectorVal* other) {
		if (c == other) return c;
		for (byte* p = (byte*)c->__start; p != (byte*)c->__finish; p += 16) AttachedEntityDestruct((GAME.AttachedEntity*)p);
		uint n = AttachedEntityVectorValSize(other);
		if (n > (uint)((byte*)c->__end_of_storage - (byte*)c->__start) / 16) {
			AttachedEntityVectorBaseDestruct((AttachedEntityVectorBase*)c);
			c->__start = (GAME.AttachedEntity*)Allocate(n * 16);
			c->__end_of_storage = (GAME.AttachedEntity*)((byte*)c->__start + n * 16);
		}
		byte* d = (byte*)c->__start, s = (byte*)other->__start;
		for (uint i = 0; i < n; i++, d += 16, s += 16) {
			StringCopyConstruct((basic_string*)d, (basic_string*)s);
			*(uint*)(d + 12) = *(uint*)(s + 12);
		}
		c->__finish = (GAME.AttachedEntity*)d;
		return c;
	}
	// vector<RigidBodyDescription> clear.
	public static void RigidBodyDescriptionVectorClear(RigidBodyDescriptionVector* c) { DestructNamePairs(c->__start, c->__finish, 188); c->__finish = c->__start; }
	public static void JointDescriptionVectorClear(JointDescriptionVector* c) { c->__finish = c->__start; }
	public static RigidBodyDescriptionAllocProxy* RigidBodyDescriptionAllocProxyConstruct(RigidBodyDescriptionAllocProxy* c, RigidBodyDescriptionAllocator* a, int p) { c->_M_data = (GAME.RigidBodyDescription*)p; return c; }
	public static JointDescriptionAllocProxy* JointDescriptionAllocProxyConstruct(JointDescriptionAllocProxy* c, JointDescriptionAllocator* a, int p) { c->_M_data = (GAME.JointDescription*)p; return c; }
	public static EditorAttachPointAllocProxy* EditorAttachPointAllocProxyConstruct(EditorAttachPointAllocProxy* c, EditorAttachPointAllocator* a, int p) { c->_M_data = (EditorAttachPoint*)p; return c; }
	public static Vec3AllocProxy* Vec3AllocProxyConstruct(Vec3AllocProxy* c, Vec3Allocator* a, int p) { c->_M_data = (GAME.Vec3*)p; return c; }
	public static void ObjectVectorDestruct(ObjectVector* c) {
		if (c->start != null) Deallocate(c->start, (uint)(c->endOfStorage - c->start) * 4);
	}
	// bit_vector assign(n, bit): n bits all set to bit.
	public static void BitVectorFill(bit_vector* c, uint n, bool bit) {
		uint words = (n + 31) >> 5;
		if (words > (uint)(c->endOfStorage - c->start.p)) {
			BitVectorDestruct(c);
			c->start.p = (uint*)Allocate(words * 4);
			c->endOfStorage = c->start.p + words;
		}
		for (uint i = 0; i < words; i++) c->start.p[i] = bit ? ~0u : 0u;
		c->start.offset = 0;
		c->finish.p = c->start.p + (n >> 5);
		c->finish.offset = n & 31;
	}

	// ---- sort over 12-byte strings, ordered by StringLessThan (StringCompareRanges < 0) ----
	// Elements move as raw 12-byte values: a string owns its buffer, so a move is a plain copy.
	// Introsort loop: median-of-three partitions down to ranges of 16, heap sort past the depth limit.
	public static void StringIntroSortLoop(basic_string* first, basic_string* last, int unused, int depth, StringLessFunctor comp) {
		while (last - first > 16) {
			if (depth == 0) { StringPartialSort(first, last, last, comp); return; }
			--depth;
			// A plain copy of the pivot stays valid: partitioning only swaps, it frees no buffer.
			basic_string pivot = *StringMedian(first, first + (last - first) / 2, last - 1, comp);
			basic_string* lo = first, hi = last;
			for (;;) {
				while (StringLessThan(lo, &pivot)) ++lo;
				--hi;
				while (StringLessThan(&pivot, hi)) --hi;
				if (!(lo < hi)) break;
				StringSwapBuffers(lo, hi);
				++lo;
			}
			StringIntroSortLoop(lo, last, 0, depth, comp);
			last = lo;
		}
	}
	// Moves value back from last until nothing before it is greater; needs a sentinel in front.
	static void LinearInsert(basic_string* last, basic_string value) {
		basic_string* next = last - 1;
		while (StringLessThan(&value, next)) { *last = *next; last = next--; }
		*last = value;
	}
	public static void StringInsertionSort(basic_string* first, basic_string* last, StringLessFunctor comp) {
		if (first == last) return;
		for (basic_string* i = first + 1; i != last; ++i) {
			basic_string value = *i;
			if (StringLessThan(&value, first)) { memmove(first + 1, first, (uint)((byte*)i - (byte*)first)); *first = value; }
			else LinearInsert(i, value);
		}
	}
	public static void StringUnguardedInsertionSortAux(basic_string* first, basic_string* last, int unused, StringLessFunctor comp) {
		for (basic_string* i = first; i != last; ++i) LinearInsert(i, *i);
	}
	// Max-heap sift-down of element i within the first n.
	static void SiftDown(basic_string* f, int i, int n) {
		for (int c; (c = 2 * i + 1) < n; i = c) {
			if (c + 1 < n && StringLessThan(f + c, f + c + 1)) c++;
			if (!StringLessThan(f + i, f + c)) return;
			StringSwapBuffers(f + i, f + c);
		}
	}
	public static void StringMakeHeapAux(basic_string* first, basic_string* last, StringLessFunctor comp, int unused, int unused2) {
		int n = (int)(last - first);
		for (int i = n / 2 - 1; i >= 0; i--) SiftDown(first, i, n);
	}
	public static void StringPopHeapAux(basic_string* first, basic_string* last, int unused, StringLessFunctor comp) {
		StringSwapBuffers(first, last - 1);
		SiftDown(first, 0, (int)(last - first) - 1);
	}
	// partial_sort: the smallest (middle - first) elements, sorted, in front.
	public static void StringPartialSortAux(basic_string* first, basic_string* middle, basic_string* last, int unused, StringLessFunctor comp) {
		StringMakeHeap(first, middle, comp);
		int n = (int)(middle - first);
		for (basic_string* i = middle; i < last; ++i)
			if (StringLessThan(i, first)) { StringSwapBuffers(first, i); SiftDown(first, 0, n); }
		StringSortHeap(first, middle, comp);
	}

	// ---- map<int, SoundDescriptor> (unbalanced: links and unlinks without recolouring) ----
	public static SoundTreeNode* TreeIncrement(SoundTreeNode* x) {
		if (x->_M_right != null) {
			for (x = x->_M_right; x->_M_left != null; ) x = x->_M_left;
			return x;
		}
		SoundTreeNode* y = x->_M_parent;
		while (x == y->_M_right) { x = y; y = y->_M_parent; }
		return x->_M_right != y ? y : x;   // x is the header when stepping past the rightmost
	}
	public static int TreeIncrement(int x) => (int)TreeIncrement((SoundTreeNode*)x);
	// The node of key, or the header (end) when there is none.
	public static SoundTreeNode* SoundTreeFind(SoundTree* t, int* key) {
		SoundTreeNode* y = t->_M_header, x = y == null ? null : y->_M_parent;
		while (x != null)
			if (x->_M_value_field.first < *key) x = x->_M_right; else { y = x; x = x->_M_left; }
		return (y == t->_M_header || *key < y->_M_value_field.first) ? t->_M_header : y;
	}
	public static int SoundTreeFind(IntSoundTree* t, int* key) => (int)SoundTreeFind((SoundTree*)t, key);
	public static SoundMapInsertResult* SoundTreeInsertUnique(SoundTree* t, SoundMapInsertResult* result, ConstGuidSoundPair* v) {
		SoundTreeNode* h = t->_M_header;
		// The header node is made on the first insert, not when the map is constructed as in
		// STLport. An empty map may have a null header, which SoundTreeFind and SoundTreeDestruct
		// check for. Once made, the header's left and right point at itself, as in an empty
		// STLport tree.
		if (h == null) { h = t->_M_header = (SoundTreeNode*)Allocate(92); h->_M_left = h->_M_right = h; }
		SoundTreeNode* y = h, x = h->_M_parent;
		bool left = true;
		while (x != null) {
			y = x;
			if (v->first == x->_M_value_field.first) { result->first._M_node = x; result->second = false; return result; }
			left = v->first < x->_M_value_field.first;
			x = left ? x->_M_left : x->_M_right;
		}
		SoundTreeNode* z = (SoundTreeNode*)Allocate(92);
		ConstIntSoundPairCopy((ConstIntSoundPair*)&z->_M_value_field, (ConstIntSoundPair*)v);
		z->_M_parent = y;
		// No recolouring or rotation follows the link, unlike STLport's rebalance after insert.
		// Keys inserted in order, say 1, 2, 3, form a right-leaning chain as deep as the map is
		// large.
		if (y == h) h->_M_parent = h->_M_left = h->_M_right = z;
		else if (left) { y->_M_left = z; if (y == h->_M_left) h->_M_left = z; }
		else { y->_M_right = z; if (y == h->_M_right) h->_M_right = z; }
		t->_M_node_count++;
		result->first._M_node = z;
		result->second = true;
		return result;
	}
	public static void SoundTreeDestruct(SoundTree* t) {
		SoundTreeNode* h = t->_M_header;
		if (h == null) return;
		IntSoundTreeEraseSubtree((IntSoundTree*)t, (IntSoundTreeNode*)h->_M_parent);
		Deallocate(h, 92);
		t->_M_header = null;
		t->_M_node_count = 0;
	}
	static SoundTreeNode* TreeExtreme(SoundTreeNode* x, bool right) {
		while ((right ? x->_M_right : x->_M_left) != null) x = right ? x->_M_right : x->_M_left;
		return x;
	}
	// Unlinks z (keeping root, leftmost and rightmost right) and returns it; no rebalancing.
	public static SoundTreeNode* TreeRebalanceForErase(SoundTreeNode* z, SoundTreeNode** root, SoundTreeNode** leftmost, SoundTreeNode** rightmost) {
		SoundTreeNode* x, y;
		if (z->_M_left != null && z->_M_right != null) {
			// Two children: the successor y takes z's place.
			y = TreeExtreme(z->_M_right, false);
			if (y != z->_M_right) {
				x = y->_M_right;
				if (x != null) x->_M_parent = y->_M_parent;
				y->_M_parent->_M_left = x;
				y->_M_right = z->_M_right;
				z->_M_right->_M_parent = y;
			}
			y->_M_left = z->_M_left;
			z->_M_left->_M_parent = y;
		} else {
			y = x = z->_M_left != null ? z->_M_left : z->_M_right;
			if (*leftmost == z) *leftmost = z->_M_right == null ? z->_M_parent : TreeExtreme(x, false);
			if (*rightmost == z) *rightmost = z->_M_left == null ? z->_M_parent : TreeExtreme(x, true);
		}
		if (y != null) y->_M_parent = z->_M_parent;
		if (*root == z) *root = y;
		else if (z->_M_parent->_M_left == z) z->_M_parent->_M_left = y;
		else z->_M_parent->_M_right = y;
		return z;
	}
	public static void ConstIntSoundPairDestruct(ConstIntSoundPair* p) { SoundDescriptorDestruct(&p->second); }
	public static GAME.SoundDescriptor* SoundDescriptorCopyConstruct(GAME.SoundDescriptor* c, GAME.SoundDescriptor* other) {
		*c = *other;
		StringCopyConstruct(&c->name, &other->name);
		return c;
	}
	public static void SoundDescriptorDestruct(GAME.SoundDescriptor* c) { StringDestruct(&c->name); }

	// ---- hash_map<uint, Object*> ----
	public static uint HashBucketVectorSize(HashBucketVector* buckets) => (uint)(buckets->__finish - buckets->__start);
	// Grows the bucket table to at least n buckets (and at least 2 * old + 1), relinking every node.
	public static void ObjectHashTableResize(ObjectHashTable* h, uint n) {
		uint old = HashBucketVectorSize(&h->_M_buckets);
		if (n <= old) return;
		// The new bucket count is the larger of n and 2 * old + 1, not the next prime from
		// STLport's prime list. A table of 0 buckets asked for 5 gets 5, and one of 53 buckets
		// asked for 60 gets 107.
		if (n < old * 2 + 1) n = old * 2 + 1;
		ObjectHashNode** b = (ObjectHashNode**)Allocate(n * 4);
		for (uint i = 0; i < old; i++)
			for (ObjectHashNode* p = h->_M_buckets.__start[i], next; p != null; p = next) {
				next = p->_M_next;
				uint k = p->_M_val.first % n;
				p->_M_next = b[k];
				b[k] = p;
			}
		if (old != 0) Deallocate(h->_M_buckets.__start, (uint)(h->_M_buckets.__end_of_storage - h->_M_buckets.__start) * 4);
		h->_M_buckets.__start = b;
		h->_M_buckets.__finish = h->_M_buckets.__end_of_storage = b + n;
	}
	// insert_unique_noresize: the node of an equal key, else a new node at the front of its bucket.
	public static ObjectHashInsertResult* ObjectHashTableInsertUniqueNoResize(ObjectHashTable* h, ObjectHashInsertResult* result, UIntObjectPair* obj) {
		ObjectHashNode** bucket = h->_M_buckets.__start + ObjectHashTableBucketNum(h, obj);
		ObjectHashNode* p = *bucket;
		while (p != null && p->_M_val.first != obj->first) p = p->_M_next;
		result->second = p == null;
		if (p == null) {
			p = (ObjectHashNode*)Allocate(12);
			p->_M_val = *obj;
			p->_M_next = *bucket;
			*bucket = p;
			h->_M_num_elements++;
		}
		ObjectHashIteratorConstruct(&result->first, p, h);
		return result;
	}
}
