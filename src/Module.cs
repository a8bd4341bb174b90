using System;

internal unsafe partial class Module {
	public static void* xk(void* __first, void* __last, void* __result) {
		// An empty range copies nothing and returns result as given. Otherwise the result is the
		// end of the copied block, result plus (last - first) bytes. memmove allows the ranges to
		// overlap.
		return ((nint)((uint)__last - (uint)__first) == 0) ?
		__result : (void*)((uint)memmove(__result, __first, ((uint)__last - (uint)__first))+((uint)__last - (uint)__first));
	}
	public static mem.UIntVector* xn(mem.UIntVector* self, mem.UIntVector* other) {
		xq((_STL.UIntVectorVal*)self, (_STL.UIntVectorVal*)other);
		return self;
	}
	public static GAME.Color* xo(GAME.Color* self, GAME.Color* color) {
		self->r = color->r;
		self->g = color->g;
		self->b = color->b;
		self->a = color->a;
		return self;
	}
	public static void xp(mem.StringVector* self) {
		xx((_STL.StringVectorVal*)self);
	}
	public static void xr(_STL.UIntVectorVal* self) {
		var start = self->__start;
		if ((start != null)) {
			// Freeing passes the full capacity in bytes, rounded down to whole 4-byte elements,
			// not the used size. A list that never allocated has a null start and is skipped.
			Deallocate(start, ((uint)((nint)((uint)self->__end_of_storage - (uint)start) / 4) << 2));
		}
	}
	public static mem.StringVector* xs(mem.StringVector* self) {
		self->__start = null;
		self->__finish = null;
		self->__end_of_storage = null;
		return self;
	}
	public static _STL.basic_string* xt(_STL.StringVectorVal* self) {
		return self->__start;
	}
	public static _STL.basic_string* xu(_STL.StringVectorVal* self) {
		return self->__finish;
	}
	public static uint xv(_STL.StringVectorVal* self) {
		return ((uint)((nint)((uint)self->__finish - (uint)self->__start) / 12));
	}
	public static _STL.basic_string* xw(_STL.StringVectorVal* self, uint __n) {
		return (_STL.basic_string*)((__n * 12)+(uint)self->__start);
	}
	public static _STL.UIntAllocator* xy(_STL.UIntVectorVal* self, _STL.UIntAllocator* other) {
		return other;
	}
	public static uint xz(_STL.UIntVectorVal* self) {
		return ((uint)((nint)((uint)self->__finish - (uint)self->__start) / 4));
	}
	public static _STL.UIntVectorBase* ya(_STL.UIntVectorBase* self, uint __n, _STL.UIntAllocator* __a) {
		self->__start = null;
		self->__finish = null;
		void* storage;
		// The end-of-storage slot sits 8 bytes into the object, right after start and finish. It
		// is set from the allocator before the buffer is allocated.
		var endOfStorage = (_STL.UIntAllocProxy*)((byte*)self + 8);
		ym(endOfStorage, __a, null);
		// A request for zero elements allocates nothing. start, finish and end all stay null, so
		// later frees skip the buffer.
		if ((__n != 0)) {
			storage = Allocate((__n << 2));
		} else {
			storage = null;
		}
		self->__start = (uint*)storage;
		self->__finish = (uint*)storage;
		*(uint**)endOfStorage = (uint*)(((__n * 4)+(uint)storage));
		return self;
	}
	public static void yb(_STL.UIntVectorBase* self) {
		var start = self->__start;
		if ((start != null)) {
			Deallocate(start, ((uint)((nint)((uint)self->__end_of_storage - (uint)start) / 4) << 2));
		}
	}
	public static void yc(_STL.UIntAllocator* self) {
	}
	public static _STL.StringVectorVal* yd(_STL.StringVectorVal* self, _STL.StringAllocator* __a) {
		self->__start = null;
		self->__finish = null;
		self->__end_of_storage = null;
		return self;
	}
	public static void ye(_STL.StringVectorBase* self) {
		var start = self->__start;
		if ((start != null)) {
			// Elements here are 12 bytes. Capacity is rounded down to a whole number of elements
			// before it is freed.
			Deallocate(start, (uint)((nint)((uint)self->__end_of_storage - (uint)start) / 12 * 12));
		}
	}
	public static _STL.StringAllocator* yf(_STL.StringAllocator* self) {
		return self;
	}
	public static void yg(_STL.StringAllocator* self) {
	}
	public static void yh(_STL.UIntAllocProxy* self) {
	}
	public static void yi(_STL.StringAllocProxy* self) {
	}
	public static _STL.UIntAllocator* yj(_STL.UIntAllocator* self, _STL.UIntAllocator* __unnamed000) {
		return self;
	}
	/// <summary>
	/// A null pointer frees nothing. The size handed to Deallocate is n times 4 bytes.
	/// </summary>
	public static void yl(_STL.UIntAllocator* self, uint* __p, uint __n) {
		if ((__p != null)) {
			Deallocate(__p, (__n << 2));
		}
	}
	public static _STL.UIntAllocProxy* ym(_STL.UIntAllocProxy* self, _STL.UIntAllocator* __a, uint* __p) {
		*(uint**)self = __p;
		return self;
	}
	public static _STL.StringVectorBase* yn(_STL.StringVectorBase* self, _STL.StringAllocator* __a) {
		self->__start = null;
		self->__finish = null;
		yp((_STL.StringAllocProxy*)((byte*)self + 8), __a, null);
		return self;
	}
	/// <summary>
	/// The size handed to Deallocate is n times 12 bytes, and a null pointer is skipped.
	/// </summary>
	public static void yo(_STL.StringAllocator* self, _STL.basic_string* __p, uint __n) {
		if ((__p != null)) {
			Deallocate(__p, (__n * 12));
		}
	}
	public static _STL.StringAllocProxy* yp(_STL.StringAllocProxy* self, _STL.StringAllocator* __a, _STL.basic_string* __p) {
		self->__start = __p;
		return self;
	}
	public static _STL.StringAllocator* yf(_STL.StringAllocator* self, _STL.StringAllocator* __unnamed000) {
		return self;
	}
	public static void yq(_STL.basic_string* __first, _STL.basic_string* __last) {
		if ((__first != __last)) {
			// The recursion limit is twice floor(log2(n)): for 100 elements of 12 bytes the loop
			// runs 6 times and the depth passed on is 12. The loop needs count of at least 1,
			// which holds because first differs from last.
			var count = ((int)((nint)((uint)__last - (uint)__first) / 12));
			var depth = 0;
			if ((count != 1)) {
				do {
					++depth;
					count >>= 1;
				} while ((count != 1));
			}
			var comp = new _STL.StringLessFunctor();
			// The partitioning pass must run before the final insertion pass. The insertion pass
			// only finishes ranges that are already nearly sorted.
			yx(__first, __last, 0, (depth << 1), comp);
			yy(__first, __last, comp);
		}
	}
	public static uint* yr(uint* __first, uint* __last, uint* __result, _STL.__true_type* __unnamed003) {
		uint* copyEnd;
		if (((nint)((uint)__last - (uint)__first) == 0)) {
			copyEnd = __result;
		} else {
			var byteCount = ((nint)((uint)__last - (uint)__first));
			copyEnd = (uint*)((byteCount+(uint)memmove(__result, __first, (uint)byteCount)));
		}
		return copyEnd;
	}
	public static void ys(uint* __first, uint* __last) {
	}
	public static void yt(_STL.basic_string* __first, _STL.basic_string* __last) {
		// This calls StringDestruct on each 12-byte element from first up to but not including last. An empty
		// range does nothing.
		var current = __first;
		if (((nint)((uint)__last - (uint)__first) != 0)) {
			do {
				StringDestruct(current);
				current = (_STL.basic_string*)((uint)current+12);
			} while (((nint)((uint)__last - (uint)current) != 0));
		}
	}
	/// <summary>
	/// This returns floor(log2(n)) for n of 1 or more, so 1 gives 0, 16 gives 4 and 100 gives 6. An
	/// n of 0 or less never reaches 1 and the loop does not end.
	/// </summary>
	public static int yv(int __n) {
		var result = 0;
		if ((__n != 1)) {
			do {
				++result;
				__n >>= 1;
			} while ((__n != 1));
		}
		return result;
	}
	public static _STL.StringLessFunctor* yw(_STL.StringLessFunctor* self, _STL.basic_string* __unnamed000) {
		return self;
	}
	public static void yy(_STL.basic_string* __first, _STL.basic_string* __last, _STL.StringLessFunctor __comp) {
		// Ranges longer than 16 elements of 12 bytes get a guarded insertion sort on the first 16
		// (192 bytes) and an unguarded one on the rest. The earlier partitioning pass must already
		// have placed a sentinel no greater than any later element in that first block.
		if (!(((nint)((uint)__last - (uint)__first) / 12 <= 16))) {
			var middle = (_STL.basic_string*)((uint)__first+192);
			zg(__first, middle, __comp);
			zh(middle, __last, __comp);
		} else {
			zg(__first, __last, __comp);
		}
	}
	public static uint* yz(uint* __first, uint* __last, uint* __result, _STL.__true_type* __unnamed003) {
		uint* copyEnd;
		if (((nint)((uint)__last - (uint)__first) == 0)) {
			copyEnd = __result;
		} else {
			var byteCount = ((nint)((uint)__last - (uint)__first));
			copyEnd = (uint*)((byteCount+(uint)memmove(__result, __first, (uint)byteCount)));
		}
		return copyEnd;
	}
	public static void za(uint* __first, uint* __last, uint* __unnamed002) {
	}
	public static void zb(_STL.basic_string* __first, _STL.basic_string* __last, _STL.basic_string* __unnamed002) {
		var current = __first;
		if (((nint)((uint)__last - (uint)__first) != 0)) {
			do {
				StringDestruct(current);
				current = (_STL.basic_string*)((uint)current+12);
			} while (((nint)((uint)__last - (uint)current) != 0));
		}
	}
	public static void zd(_STL.basic_string* __first, _STL.basic_string* __middle, _STL.basic_string* __last, _STL.StringLessFunctor __comp) {
		zn(__first, __middle, __last, 0, __comp);
	}
	/// <summary>
	/// This returns the median of the three elements under the comparer used by the sort, and it
	/// picks the pivot. On ties the later branches decide, so with a == b &lt; c the result is a.
	/// </summary>
	public static _STL.basic_string* ze(_STL.basic_string* __a, _STL.basic_string* __b, _STL.basic_string* __c, _STL.StringLessFunctor __comp) {
		if ((bcv(StringData(__a), bct(__a), StringData(__b), bct(__b)) < 0)) {
			if ((bcv(StringData(__b), bct(__b), StringData(__c), bct(__c)) < 0)) {
				return __b;
			}
			if ((bcv(StringData(__a), bct(__a), StringData(__c), bct(__c)) < 0)) {
				return __c;
			}
			return __a;
		}
		if ((bcv(StringData(__a), bct(__a), StringData(__c), bct(__c)) < 0)) {
			return __a;
		}
		if ((bcv(StringData(__b), bct(__b), StringData(__c), bct(__c)) < 0)) {
			return __c;
		}
		return __b;
	}
	public static void zh(_STL.basic_string* __first, _STL.basic_string* __last, _STL.StringLessFunctor __comp) {
		zq(__first, __last, 0, __comp);
	}
	public static uint* zj(uint* __first, uint* __last, uint* __result, _STL.__true_type* __unnamed003) {
		uint* copyEnd;
		if (((nint)((uint)__last - (uint)__first) == 0)) {
			copyEnd = __result;
		} else {
			var byteCount = ((nint)((uint)__last - (uint)__first));
			copyEnd = (uint*)((byteCount+(uint)memmove(__result, __first, (uint)byteCount)));
		}
		return copyEnd;
	}
	public static void zk(uint* __unnamed000, uint* __unnamed001, _STL.__true_type* __unnamed002) {
	}
	public static void zl(_STL.basic_string* __first, _STL.basic_string* __last, _STL.__false_type* __unnamed002) {
		if (((nint)((uint)__last - (uint)__first) != 0)) {
			do {
				StringDestruct(__first);
				__first = (_STL.basic_string*)((uint)__first+12);
			} while (((nint)((uint)__last - (uint)__first) != 0));
		}
	}
	public static bool zm(_STL.StringLessFunctor* self, _STL.basic_string* __x, _STL.basic_string* __y) {
		return (bcv(StringData(__x), bct(__x), StringData(__y), bct(__y)) < 0);
	}
	public static void zo(_STL.basic_string* __i1, _STL.basic_string* __i2) {
		bcx(__i1, __i2);
	}
	public static void zr(_STL.basic_string* __pointer) {
		StringDestruct(__pointer);
	}
	public static bool zs(_STL.basic_string* __x, _STL.basic_string* __y) {
		return (bcv(StringData(__x), bct(__x), StringData(__y), bct(__y)) < 0);
	}
	/// <summary>
	/// This always calls StringDestruct on the element. The memory itself is released only when bit 0 of flags
	/// is set, and the same pointer is returned either way.
	/// </summary>
	public static void* zt(_STL.basic_string* self, uint flags) {
		StringDestruct(self);
		if (((flags & 1)!= 0)) {
			delete(self);
		}
		return self;
	}
	public static void zu(_STL.basic_string* __first, _STL.basic_string* __last, _STL.StringLessFunctor __comp) {
		aab(__first, __last, __comp, 0, 0);
	}
	public static void zw(_STL.basic_string* __first, _STL.basic_string* __last, _STL.StringLessFunctor __comp) {
		// Each pass moves the largest remaining element to the back and shrinks the range by one
		// 12-byte element. A range of 0 or 1 elements is already sorted and is left as it is.
		if (((nint)((uint)__last - (uint)__first) / 12 > 1)) {
			// This holds the byte length as a pointer-typed counter. It drops by 12 each pass in
			// step with last, so the loop stops once a single element remains.
			var remaining = ((_STL.basic_string*)((nint)((uint)__last - (uint)__first)));
			do {
				aad(__first, __last, __comp);
				__last = (_STL.basic_string*)((uint)__last-12);
				remaining = (_STL.basic_string*)((uint)remaining-12);
			} while (((nint)((uint)remaining / 12) > 1));
		}
	}
	public static void zx(_STL.basic_string* __x, _STL.basic_string* __y) {
		bcx(__x, __y);
	}
	public static void aad(_STL.basic_string* __first, _STL.basic_string* __last, _STL.StringLessFunctor __comp) {
		aah(__first, __last, 0, __comp);
	}
	/// <summary>
	/// This copies backward from last to first, one 12-byte element at a time, through bcy. It
	/// keeps overlapping ranges correct when the destination lies after the source. offset is the
	/// constant byte distance from each destination element to its source.
	/// </summary>
	public static _STL.basic_string* aaj(_STL.basic_string* __first, _STL.basic_string* __last, _STL.basic_string* __result, _STL.__false_type* __unnamed003) {
		var current = __result;
		// An empty or reversed range copies nothing and returns result unchanged.
		if (((__last-__first) > 0)) {
			var offset = (_STL.basic_string*)((nint)((uint)__last - (uint)__result));
			var count = ((uint)(__last-__first));
			do {
				current = (_STL.basic_string*)((uint)current-12);
				bcy(current, (_STL.basic_string*)((uint)offset+(uint)current));
				--count;
			} while ((count != 0));
		}
		return current;
	}
	/// <summary>
	/// This is the same backward copy written with plain pointers. It returns the start of the
	/// filled destination range.
	/// </summary>
	public static _STL.basic_string* aak(_STL.basic_string* __first, _STL.basic_string* __last, _STL.basic_string* __result, _STL.random_access_iterator_tag* __unnamed003, int* __unnamed004) {
		if (((__last-__first) > 0)) {
			var count = ((uint)(__last-__first));
			do {
				__last = (_STL.basic_string*)((uint)__last-12);
				__result = (_STL.basic_string*)((uint)__result-12);
				bcy(__result, __last);
				--count;
			} while ((count != 0));
		}
		return __result;
	}
	public static void* @new(uint __unnamed000, void* _Where) {
		return _Where;
	}
	public static void delete(void* __unnamed000, void* __unnamed001) {
	}
	/// <summary>
	/// Axis 0 is x and axis 1 is y. Any other value, negative ones included, gives z.
	/// </summary>
	public static float aan(GAME.Vec3* self, int axis) {
		if ((axis == 0)) {
			return self->x;
		}

		return (axis==1?self->y:self->z);
	}
	public static float* bnj(GAME.Vec3* self, int axis) {
		if ((axis == 0)) {
			return &self->x;
		}

		return (axis==1?&self->y:&self->z);
	}
	public static float aao(GAME.Vec3* self, int axis) {
		if ((axis == 0)) {
			return self->x;
		}

		return (axis==1?self->y:self->z);
	}
	public static float* aap(GAME.Vec3* self, int axis) {
		if ((axis == 0)) {
			return &self->x;
		}
		return ((float*)(axis==1?&self->y:&self->z));
	}
	public static GAME.Vec3* aaq(GAME.Vec3* self) {
		return self;
	}
	public static GAME.Vec3* aaq(GAME.Vec3* self, float x, float y, float z) {
		self->x = x;
		self->y = y;
		self->z = z;
		return self;
	}
	public static GAME.Vec3* aar(GAME.Vec3* self, GAME.Vec3* v) {
		// The negated parts go into locals before they are stored, so self may be the same vector
		// as v.
		var x = -v->x;
		var y = -v->y;
		var z = -v->z;
		self->x = x;
		self->y = y;
		self->z = z;
		return self;
	}
	public static GAME.Vec3* aas(GAME.Vec3* self, GAME.Vec3* v, GAME.Vec3* w) {
		// The sums are computed before anything is written, so self may alias v or w.
		var x = v->x + w->x;
		var y = v->y + w->y;
		var z = v->z + w->z;
		self->x = x;
		self->y = y;
		self->z = z;
		return self;
	}
	public static GAME.Vec3* aar(GAME.Vec3* self, GAME.Vec3* v, GAME.Vec3* w) {
		// self receives v minus w, in that order. The locals let self alias either input.
		var x = v->x - w->x;
		var y = v->y - w->y;
		var z = v->z - w->z;
		self->x = x;
		self->y = y;
		self->z = z;
		return self;
	}
	public static GAME.Color* xo(GAME.Color* self, float _r, float _g, float _b, float _a) {
		self->r = _r;
		self->g = _g;
		self->b = _b;
		self->a = _a;
		return self;
	}
	public static void aaz(GAME.MIFManager* self, GAME.Entity* entity) {
		*(GAME.Entity**)((byte*)self + 4) = entity;
	}
	public static void abb(mem.NameVector* self) {
		var start = self->__start;
		if ((start != null)) {
			// Elements here are 16 bytes. The capacity is rounded down to a multiple of 16 by the
			// shift pair.
			Deallocate(start, ((uint)((nint)((uint)self->__end_of_storage - (uint)start)>>4) << 4));
		}
	}
	public static mem.AttachedEntityVector* abd(mem.AttachedEntityVector* self, mem.AttachedEntityVector* other) {
		aic((_STL.AttachedEntityVectorVal*)self, (_STL.AttachedEntityVectorVal*)other);
		return self;
	}
	public static int MIFManagerGetNumAttachPoints(GAME.MIFManager* self) {
		var attachPoints = (_STL.EditorAttachPointVector*)((byte*)self + 60);
		// Attach points live in a list 60 bytes into the manager, with each entry 120 bytes. A
		// list that never allocated has null bounds and yields 0.
		return (int)((int)((uint)attachPoints->__finish - (uint)attachPoints->__start) / 120);
	}
	public static GAME.AttachPoint* MIFManagerGetAttachPoint(GAME.MIFManager* self, uint index) {
		var attachPoints = (_STL.EditorAttachPointVector*)((byte*)self + 60);
		var count = (uint)((int)((uint)attachPoints->__finish - (uint)attachPoints->__start) / 120);
		// An index at or past the count returns null instead of reading out of bounds. The result
		// points 4 bytes into the entry, past the leading byte that acl copies separately.
		return ((index >= count) ? null : (GAME.AttachPoint*)((byte*)attachPoints->__start + index * 120 + 4));
	}
	public static int MIFManagerGetSelectedAttachPointIndex(GAME.MIFManager* self) {
		// This reads and writes the int field 72 bytes into the manager, which abj also sets.
		return *(int*)((byte*)self + 72);
	}
	public static void abj(GAME.MIFManager* self, int value) {
		*(int*)((byte*)self + 72) = value;
	}
	public static GAME.AttachedEntity* abn(GAME.AttachedEntity* self) {
		bcz((_STL.basic_string*)self);
		return self;
	}
	public static void abo(GAME.AttachedEntity* self) {
		StringDestruct((_STL.basic_string*)self);
	}
	public static GAME.MIFManager.EditorAttachPoint* abt(GAME.MIFManager.EditorAttachPoint* self) {
		abv((GAME.AttachPoint*)((byte*)self + 4));
		return self;
	}
	public static void abu(GAME.MIFManager.EditorAttachPoint* self) {
		abw((GAME.AttachPoint*)((byte*)self + 4));
	}
	public static void abx(mem.AttachedEntityVector* self) {
		adk((_STL.AttachedEntityVectorVal*)self);
	}
	public static GAME.Ray* aca(GAME.Ray* self) {
		return self;
	}
	public static void MIFManagerSetMode(GAME.MIFManager* self, int mode) {
		// The transform gizmo sits 80 bytes into the manager, and the mode is passed on to it
		// unchanged.
		bdk((GAME.TransformGizmo*)((byte*)self + 80), mode);
	}
	public static void aci(GAME.GameStringVector* self) {
		xx((_STL.StringVectorVal*)self);
	}
	public static GAME.MIFManager.EditorAttachPoint* acl(GAME.MIFManager.EditorAttachPoint* self, GAME.MIFManager.EditorAttachPoint* other) {
		*(byte*)self = *(byte*)other;
		abc((GAME.AttachPoint*)((byte*)self + 4), (GAME.AttachPoint*)((byte*)other + 4));
		return self;
	}
	public static void acm(mem.FusedBoneVector* self) {
		ade((_STL.FusedBoneVectorVal*)self);
	}
	public static void acq(GAME.MIFManager* self) {
		// The rigid-body list at offset 228 is cleared first, then the joint list at offset 240.
		adu((_STL.RigidBodyDescriptionVector*)((byte*)self + 228));
		aef((_STL.JointDescriptionVector*)((byte*)self + 240));
	}
	public static uint get_size(GAME.MIFManager* self) {
		var rigidBodies = (_STL.RigidBodyDescriptionVector*)((byte*)self + 228);
		// Each rigid-body description takes 188 bytes, so a 376-byte span counts as 2.
		return ((uint)((int)((uint)rigidBodies->__finish - (uint)rigidBodies->__start) / 188));
	}
	public static GAME.RigidBodyDescription* GetRigidBodyDescription(GAME.MIFManager* self, uint __unnamed000) {
		var rigidBodies = (_STL.RigidBodyDescriptionVector*)((byte*)self + 228);
		// The index is not checked against the count. Callers must keep it below get_size().
		return (GAME.RigidBodyDescription*)((__unnamed000 * 188)+(uint)rigidBodies->__start);
	}
	public static GAME.RigidBodyDescription* bnk(GAME.MIFManager* self, uint __unnamed000) {
		var rigidBodies = (_STL.RigidBodyDescriptionVector*)((byte*)self + 228);
		return (GAME.RigidBodyDescription*)((__unnamed000 * 188)+(uint)rigidBodies->__start);
	}
	public static uint GetJointCount(GAME.MIFManager* self) {
		var joints = (_STL.JointDescriptionVector*)((byte*)self + 240);
		// Each joint description takes 48 bytes. An empty list has equal bounds and gives 0.
		return ((uint)((int)((uint)joints->__finish - (uint)joints->__start) / 48));
	}
	public static GAME.JointDescription* GetJointDescription(GAME.MIFManager* self, uint __unnamed000) {
		var joints = (_STL.JointDescriptionVector*)((byte*)self + 240);
		// This has no bounds check. The index must be below GetJointCount().
		return (GAME.JointDescription*)((__unnamed000 * 48)+(uint)joints->__start);
	}
	public static GAME.JointDescription* bnl(GAME.MIFManager* self, uint __unnamed000) {
		var joints = (_STL.JointDescriptionVector*)((byte*)self + 240);
		return (GAME.JointDescription*)((__unnamed000 * 48)+(uint)joints->__start);
	}
	public static uint adb(_STL.FusedBoneVectorVal* self) {
		// Each fused bone takes 76 bytes.
		return ((uint)((int)((uint)self->__finish - (uint)self->__start) / 76));
	}
	public static GAME.FusedBone* adc(_STL.FusedBoneVectorVal* self, uint __n) {
		return (GAME.FusedBone*)((__n * 76)+(uint)self->__start);
	}
	public static mem.AttachedEntityVector* adg(mem.AttachedEntityVector* self) {
		self->__start = null;
		self->__finish = null;
		self->__end_of_storage = null;
		return self;
	}
	public static GAME.AttachedEntity* adh(_STL.AttachedEntityVectorVal* self) {
		return self->__start;
	}
	public static uint adi(_STL.AttachedEntityVectorVal* self) {
		// Each attached entity takes 16 bytes.
		return ((uint)((nint)((uint)self->__finish - (uint)self->__start) / 16));
	}
	public static GAME.AttachedEntity* adj(_STL.AttachedEntityVectorVal* self, uint __n) {
		return (GAME.AttachedEntity*)((__n * 16)+(uint)self->__start);
	}
	public static GAME.AttachedEntity* bnn(_STL.AttachedEntityVectorVal* self, uint __n) {
		return (GAME.AttachedEntity*)((__n * 16)+(uint)self->__start);
	}
	public static GAME.RigidBodyDescription* adn(_STL.RigidBodyDescriptionVector* self) {
		return self->__start;
	}
	public static uint ado(_STL.RigidBodyDescriptionVector* self) {
		return ((uint)((int)((uint)self->__finish - (uint)self->__start) / 188));
	}
	public static GAME.RigidBodyDescription* adp(_STL.RigidBodyDescriptionVector* self, uint __n) {
		return (GAME.RigidBodyDescription*)((__n * 188)+(uint)self->__start);
	}
	public static GAME.RigidBodyDescription* bnp(_STL.RigidBodyDescriptionVector* self, uint __n) {
		return (GAME.RigidBodyDescription*)((__n * 188)+(uint)self->__start);
	}
	public static _STL.RigidBodyDescriptionVector* adq(_STL.RigidBodyDescriptionVector* self, _STL.RigidBodyDescriptionAllocator* __a) {
		self->__start = null;
		self->__finish = null;
		self->__end_of_storage = null;
		return self;
	}
	public static _STL.RigidBodyDescriptionAllocator* adv(_STL.RigidBodyDescriptionAllocator* self) {
		return self;
	}
	public static void adw(_STL.RigidBodyDescriptionAllocator* self) {
	}
	public static GAME.JointDescription* adx(_STL.JointDescriptionVector* self) {
		return self->__start;
	}
	public static GAME.JointDescription* ady(_STL.JointDescriptionVector* self) {
		return self->__finish;
	}
	public static uint adz(_STL.JointDescriptionVector* self) {
		return ((uint)((int)((uint)self->__finish - (uint)self->__start) / 48));
	}
	public static GAME.JointDescription* aea(_STL.JointDescriptionVector* self, uint __n) {
		return (GAME.JointDescription*)((__n * 48)+(uint)self->__start);
	}
	public static GAME.JointDescription* bnr(_STL.JointDescriptionVector* self, uint __n) {
		return (GAME.JointDescription*)((__n * 48)+(uint)self->__start);
	}
	public static _STL.JointDescriptionVector* aeb(_STL.JointDescriptionVector* self, _STL.JointDescriptionAllocator* __a) {
		self->__start = null;
		self->__finish = null;
		self->__end_of_storage = null;
		return self;
	}
	public static void aec(_STL.JointDescriptionVector* self) {
		var start = self->__start;
		if ((start != null)) {
			Deallocate(start, ((uint)((nint)((uint)self->__end_of_storage - (uint)start) / 48) * 48));
		}
	}
	public static _STL.JointDescriptionAllocator* aeg(_STL.JointDescriptionAllocator* self) {
		return self;
	}
	public static void aeh(_STL.JointDescriptionAllocator* self) {
	}
	public static GAME.MIFManager.EditorAttachPoint* aei(_STL.EditorAttachPointVector* self) {
		return self->__start;
	}
	public static GAME.MIFManager.EditorAttachPoint* aej(_STL.EditorAttachPointVector* self) {
		return self->__finish;
	}
	public static uint aek(_STL.EditorAttachPointVector* self) {
		return ((uint)((int)((uint)self->__finish - (uint)self->__start) / 120));
	}
	public static GAME.MIFManager.EditorAttachPoint* ael(_STL.EditorAttachPointVector* self, uint __n) {
		return (GAME.MIFManager.EditorAttachPoint*)((__n * 120)+(uint)self->__start);
	}
	public static GAME.MIFManager.EditorAttachPoint* bnt(_STL.EditorAttachPointVector* self, uint __n) {
		return (GAME.MIFManager.EditorAttachPoint*)((__n * 120)+(uint)self->__start);
	}
	public static _STL.EditorAttachPointVector* aem(_STL.EditorAttachPointVector* self, _STL.EditorAttachPointAllocator* __a) {
		self->__start = null;
		self->__finish = null;
		self->__end_of_storage = null;
		return self;
	}
	public static void aer(_STL.EditorAttachPointVector* self) {
		// This hands the list's whole used range, from start to finish, to aep.
		aep(self, self->__start, self->__finish);
	}
	public static _STL.EditorAttachPointAllocator* aes(_STL.EditorAttachPointAllocator* self) {
		return self;
	}
	public static void aet(_STL.EditorAttachPointAllocator* self) {
	}
	public static mem.NameVector* aeu(mem.NameVector* self) {
		self->__start = null;
		self->__finish = null;
		self->__end_of_storage = null;
		return self;
	}
	public static uint aev(_STL.NameVectorVal* self) {
		return ((uint)((nint)((uint)self->__finish - (uint)self->__start) / 16));
	}
	public static GAME.Name* aew(_STL.NameVectorVal* self, uint __n) {
		return (GAME.Name*)((__n * 16)+(uint)self->__start);
	}
	public static void aex(_STL.NameVectorVal* self) {
		var start = self->__start;
		if ((start != null)) {
			Deallocate(start, ((uint)((nint)((uint)self->__end_of_storage - (uint)start)>>4) << 4));
		}
	}
	public static uint aey(_STL.CreateEntityVector* self) {
		// Each CreateEntity entry takes 24 bytes.
		return ((uint)((int)((uint)self->__finish - (uint)self->__start) / 24));
	}
	public static GAME.CreateEntity* aez(_STL.CreateEntityVector* self, uint __n) {
		return (GAME.CreateEntity*)((__n * 24)+(uint)self->__start);
	}
	public static _STL.CreateEntityVector* afa(_STL.CreateEntityVector* self, _STL.CreateEntityAllocator* __a) {
		self->__start = null;
		self->__finish = null;
		self->__end_of_storage = null;
		return self;
	}
	public static _STL.CreateEntityAllocator* afd(_STL.CreateEntityAllocator* self) {
		return self;
	}
	public static void afe(_STL.CreateEntityAllocator* self) {
	}
	public static GAME.FusedBone* afi(_STL.FusedBoneVectorVal* self) {
		return self->__start;
	}
	public static void afj(_STL.FusedBoneVectorBase* self) {
		var start = self->__start;
		if ((start != null)) {
			Deallocate(start, ((uint)((nint)((uint)self->__end_of_storage - (uint)start) / 76) * 76));
		}
	}
	public static GAME.AttachedEntity* bnm(_STL.AttachedEntityVectorVal* self) {
		return self->__start;
	}
	public static GAME.AttachedEntity* afl(_STL.AttachedEntityVectorVal* self) {
		return self->__finish;
	}
	public static _STL.AttachedEntityVectorVal* afm(_STL.AttachedEntityVectorVal* self, _STL.AttachedEntityAllocator* __a) {
		self->__start = null;
		self->__finish = null;
		self->__end_of_storage = null;
		return self;
	}
	public static void afn(_STL.AttachedEntityVectorBase* self) {
		var start = self->__start;
		if ((start != null)) {
			Deallocate(start, ((uint)((nint)((uint)self->__end_of_storage - (uint)start)>>4) << 4));
		}
	}
	public static _STL.AttachedEntityAllocator* afo(_STL.AttachedEntityAllocator* self) {
		return self;
	}
	public static void afp(_STL.AttachedEntityAllocator* self) {
	}
	public static GAME.RigidBodyDescription* bno(_STL.RigidBodyDescriptionVector* self) {
		return self->__start;
	}
	public static GAME.RigidBodyDescription* afr(_STL.RigidBodyDescriptionVector* self) {
		return self->__finish;
	}
	public static _STL.RigidBodyDescriptionVectorBase* afs(_STL.RigidBodyDescriptionVectorBase* self, _STL.RigidBodyDescriptionAllocator* __a) {
		self->__start = null;
		self->__finish = null;
		// The allocator part sits 8 bytes into the object, where end-of-storage is kept, and it
		// starts out null.
		ahh((_STL.RigidBodyDescriptionAllocProxy*)((byte*)self + 8), __a, 0);
		return self;
	}
	public static void aft(_STL.RigidBodyDescriptionVectorBase* self) {
		var start = self->__start;
		if ((start != null)) {
			// Capacity is rounded down to whole 188-byte rigid-body entries before it is freed.
			Deallocate(start, ((uint)((nint)((uint)self->__end_of_storage - (uint)start) / 188) * 188));
		}
	}
	public static GAME.JointDescription* bnq(_STL.JointDescriptionVector* self) {
		return self->__start;
	}
	public static _STL.JointDescriptionVectorBase* afv(_STL.JointDescriptionVectorBase* self, _STL.JointDescriptionAllocator* __a) {
		self->__start = null;
		self->__finish = null;
		ahm((_STL.JointDescriptionAllocProxy*)((byte*)self + 8), __a, 0);
		return self;
	}
	public static void afw(_STL.JointDescriptionVectorBase* self) {
		var start = self->__start;
		if ((start != null)) {
			Deallocate(start, ((uint)((nint)((uint)self->__end_of_storage - (uint)start) / 48) * 48));
		}
	}
	public static GAME.MIFManager.EditorAttachPoint* bns(_STL.EditorAttachPointVector* self) {
		return self->__start;
	}
	public static _STL.EditorAttachPointVectorBase* afy(_STL.EditorAttachPointVectorBase* self, _STL.EditorAttachPointAllocator* __a) {
		self->__start = null;
		self->__finish = null;
		ahs((_STL.EditorAttachPointAllocProxy*)((byte*)self + 8), __a, 0);
		return self;
	}
	public static void afz(_STL.EditorAttachPointVectorBase* self) {
		var start = self->__start;
		if ((start != null)) {
			// Capacity is rounded down to whole 120-byte attach-point entries before it is freed.
			Deallocate(start, ((uint)((nint)((uint)self->__end_of_storage - (uint)start) / 120) * 120));
		}
	}
	public static GAME.Name* aga(_STL.NameVectorVal* self) {
		return self->__start;
	}
	public static _STL.NameVectorVal* agb(_STL.NameVectorVal* self, _STL.NameAllocator* __a) {
		self->__start = null;
		self->__finish = null;
		self->__end_of_storage = null;
		return self;
	}
	public static void agc(_STL.NameVectorBase* self) {
		var start = self->__start;
		if ((start != null)) {
			Deallocate(start, ((uint)((nint)((uint)self->__end_of_storage - (uint)start)>>4) << 4));
		}
	}
	public static _STL.NameAllocator* agd(_STL.NameAllocator* self) {
		return self;
	}
}
