/*
 * These helpers manage vector-like containers laid out as three pointers (start, finish and end of
 * storage) and the objects they hold. Size is the byte span from start to finish divided by the
 * element stride, and element n sits at start plus n times that stride. Construct helpers null all
 * three pointers, and destruct helpers return the whole capacity to Deallocate only when start is
 * non-null. String ranges are sorted by an introsort driver followed by a final insertion sort,
 * using median, heap and copy helpers. The rest builds Vec3 and Color values and reads or writes
 * MIFManager fields and lists at fixed byte offsets.
 */
using System;

internal unsafe partial class Module {
	/// <summary>
	/// The range from first to last is copied as raw bytes with memmove, and the result is the
	/// destination advanced by the same byte count. An empty range skips memmove and returns result
	/// unchanged. For example, a 12-byte range copied to result returns result plus 12, because
	/// memmove returns its destination.
	/// </summary>
	public static void* CopyTrivial(void* __first, void* __last, void* __result) {
		return ((nint)((uint)__last - (uint)__first) == 0) ?
		__result : (void*)((uint)memmove(__result, __first, ((uint)__last - (uint)__first))+((uint)__last - (uint)__first));
	}
	/// <summary>
	/// Both vectors are viewed as UIntVectorVal and the work goes to UIntVectorValAssign. Returning
	/// self lets calls be chained.
	/// </summary>
	public static mem.UIntVector* UIntVectorAssign(mem.UIntVector* self, mem.UIntVector* other) {
		UIntVectorValAssign((_STL.UIntVectorVal*)self, (_STL.UIntVectorVal*)other);
		return self;
	}
	/// <summary>
	/// All four channels are copied from color, so the new Color matches it field for field.
	/// </summary>
	public static GAME.Color* ColorConstruct(GAME.Color* self, GAME.Color* color) {
		self->r = color->r;
		self->g = color->g;
		self->b = color->b;
		self->a = color->a;
		return self;
	}
	/// <summary>
	/// The vector is viewed as StringVectorVal and torn down by StringVectorValDestruct.
	/// </summary>
	public static void StringVectorDestruct(mem.StringVector* self) {
		StringVectorValDestruct((_STL.StringVectorVal*)self);
	}
	/// <summary>
	/// The full capacity, not only the used part, is returned to Deallocate. The byte span from
	/// start to end of storage is divided by 4 and shifted back left by 2, so a 40-byte block gives
	/// 10 and then 40. A vector that never allocated has a null start and frees nothing.
	/// </summary>
	public static void UIntVectorValDestruct(_STL.UIntVectorVal* self) {
		var start = self->__start;
		if ((start != null)) {
			Deallocate(start, ((uint)((nint)((uint)self->__end_of_storage - (uint)start) / 4) << 2));
		}
	}
	/// <summary>
	/// An empty vector has all three pointers null. The destruct helpers test start for null to
	/// skip Deallocate in that case.
	/// </summary>
	public static mem.StringVector* StringVectorConstruct(mem.StringVector* self) {
		self->__start = null;
		self->__finish = null;
		self->__end_of_storage = null;
		return self;
	}
	public static _STL.basic_string* StringVectorValBegin(_STL.StringVectorVal* self) {
		return self->__start;
	}
	public static _STL.basic_string* StringVectorValEnd(_STL.StringVectorVal* self) {
		return self->__finish;
	}
	/// <summary>
	/// Each string takes 12 bytes, so a 36-byte span from start to finish gives 3.
	/// </summary>
	public static uint StringVectorValSize(_STL.StringVectorVal* self) {
		return ((uint)((nint)((uint)self->__finish - (uint)self->__start) / 12));
	}
	/// <summary>
	/// Element n is found at start plus n times 12 with no bounds check. For example, n of 2 gives
	/// start plus 24.
	/// </summary>
	public static _STL.basic_string* StringVectorValAt(_STL.StringVectorVal* self, uint __n) {
		return (_STL.basic_string*)((__n * 12)+(uint)self->__start);
	}
	/// <summary>
	/// The allocator returned is the other argument that was passed in, and the vector is not read.
	/// </summary>
	public static _STL.UIntAllocator* UIntVectorValGetAllocator(_STL.UIntVectorVal* self, _STL.UIntAllocator* other) {
		return other;
	}
	/// <summary>
	/// Each element is 4 bytes, so a 20-byte span gives 5.
	/// </summary>
	public static uint UIntVectorValSize(_STL.UIntVectorVal* self) {
		return ((uint)((nint)((uint)self->__finish - (uint)self->__start) / 4));
	}
	/// <summary>
	/// Room for n uints is reserved, but none is counted as used: start and finish both point at
	/// the new block, so size is 0 and capacity is n. With n of 0 nothing is allocated, and all
	/// three pointers end up null because 0 times 4 plus null is null. With n of 5, 20 bytes are
	/// allocated and end of storage is start plus 20.
	/// </summary>
	public static _STL.UIntVectorBase* UIntVectorBaseConstruct(_STL.UIntVectorBase* self, uint __n, _STL.UIntAllocator* __a) {
		self->__start = null;
		self->__finish = null;
		// The end-of-storage slot lies 8 bytes into the base and is reached through this proxy
		// view. The proxy first sets it to null, and the line after the allocation then overwrites
		// it with the real end.
		var endOfStorage = (_STL.UIntAllocProxy*)((byte*)self + 8);
		UIntAllocProxyConstruct(endOfStorage, __a, null);
		var storage = (__n != 0) ? Allocate((__n << 2)) : null;
		self->__start = (uint*)storage;
		self->__finish = (uint*)storage;
		*(uint**)endOfStorage = (uint*)(((__n * 4)+(uint)storage));
		return self;
	}
	/// <summary>
	/// This frees the same way as UIntVectorValDestruct: the capacity in bytes is rounded to whole
	/// 4-byte units before the call, and a null start is skipped.
	/// </summary>
	public static void UIntVectorBaseDestruct(_STL.UIntVectorBase* self) {
		var start = self->__start;
		if ((start != null)) {
			Deallocate(start, ((uint)((nint)((uint)self->__end_of_storage - (uint)start) / 4) << 2));
		}
	}
	public static void UIntAllocatorDestruct(_STL.UIntAllocator* self) {
	}
	/// <summary>
	/// The allocator argument is not stored, and the vector starts empty with three null pointers.
	/// </summary>
	public static _STL.StringVectorVal* StringVectorValConstruct(_STL.StringVectorVal* self, _STL.StringAllocator* __a) {
		self->__start = null;
		self->__finish = null;
		self->__end_of_storage = null;
		return self;
	}
	/// <summary>
	/// The capacity is given back in whole 12-byte units, so a 60-byte block yields 5 times 12,
	/// which is 60. The strings inside are not destructed here. DestroyStringRange does that job
	/// separately.
	/// </summary>
	public static void StringVectorBaseDestruct(_STL.StringVectorBase* self) {
		var start = self->__start;
		if ((start != null)) {
			Deallocate(start, (uint)((nint)((uint)self->__end_of_storage - (uint)start) / 12 * 12));
		}
	}
	public static _STL.StringAllocator* StringAllocatorConstruct(_STL.StringAllocator* self) {
		return self;
	}
	public static void StringAllocatorDestruct(_STL.StringAllocator* self) {
	}
	public static void UIntAllocProxyDestruct(_STL.UIntAllocProxy* self) {
	}
	public static void StringAllocProxyDestruct(_STL.StringAllocProxy* self) {
	}
	/// <summary>
	/// The allocators hold no state, so copying one just returns self.
	/// </summary>
	public static _STL.UIntAllocator* UIntAllocatorConstruct(_STL.UIntAllocator* self, _STL.UIntAllocator* __unnamed000) {
		return self;
	}
	/// <summary>
	/// A null pointer frees nothing. The size handed to Deallocate is n times 4 bytes.
	/// </summary>
	public static void UIntAllocatorDeallocate(_STL.UIntAllocator* self, uint* __p, uint __n) {
		if ((__p != null)) {
			Deallocate(__p, (__n << 2));
		}
	}
	/// <summary>
	/// The pointer p is written into the proxy's first pointer-sized slot. UIntVectorBaseConstruct
	/// passes null here and then overwrites the slot with the end of storage.
	/// </summary>
	public static _STL.UIntAllocProxy* UIntAllocProxyConstruct(_STL.UIntAllocProxy* self, _STL.UIntAllocator* __a, uint* __p) {
		*(uint**)self = __p;
		return self;
	}
	/// <summary>
	/// Start and finish are nulled directly. The end-of-storage slot at byte 8 is nulled through
	/// StringAllocProxyConstruct, which leaves all three pointers null.
	/// </summary>
	public static _STL.StringVectorBase* StringVectorBaseConstruct(_STL.StringVectorBase* self, _STL.StringAllocator* __a) {
		self->__start = null;
		self->__finish = null;
		StringAllocProxyConstruct((_STL.StringAllocProxy*)((byte*)self + 8), __a, null);
		return self;
	}
	/// <summary>
	/// The size handed to Deallocate is n times 12 bytes, and a null pointer is skipped.
	/// </summary>
	public static void StringAllocatorDeallocate(_STL.StringAllocator* self, _STL.basic_string* __p, uint __n) {
		if ((__p != null)) {
			Deallocate(__p, (__n * 12));
		}
	}
	/// <summary>
	/// When the proxy sits 8 bytes into a vector base, this field is the base's end-of-storage
	/// slot.
	/// </summary>
	public static _STL.StringAllocProxy* StringAllocProxyConstruct(_STL.StringAllocProxy* self, _STL.StringAllocator* __a, _STL.basic_string* __p) {
		self->__start = __p;
		return self;
	}
	public static _STL.StringAllocator* StringAllocatorConstruct(_STL.StringAllocator* self, _STL.StringAllocator* __unnamed000) {
		return self;
	}
	/// <summary>
	/// The recursion depth limit is twice the floor of log2 of the element count, worked out inline
	/// the same way FloorLog2 does it. With 20 strings, count goes 20, 10, 5, 2, 1, so depth is 4
	/// and the limit passed on is 8. An empty range returns at once. A single string gives depth 0
	/// but still goes through both passes.
	/// </summary>
	public static void StringSort(_STL.basic_string* __first, _STL.basic_string* __last) {
		if ((__first != __last)) {
			var count = ((int)((nint)((uint)__last - (uint)__first) / 12));
			var depth = 0;
			if ((count != 1)) {
				do {
					++depth;
					count >>= 1;
				} while ((count != 1));
			}
			var comp = new _STL.StringLessFunctor();
			StringIntroSortLoop(__first, __last, 0, (depth << 1), comp);
			StringFinalInsertionSort(__first, __last, comp);
		}
	}
	/// <summary>
	/// The elements are plain uints, so a byte copy with memmove serves as construction. The result
	/// points just past the last copied element: three uints copy 12 bytes and return result plus
	/// 12.
	/// </summary>
	public static uint* UIntUninitializedCopy(uint* __first, uint* __last, uint* __result, _STL.__true_type* __unnamed003) {
		if (((nint)((uint)__last - (uint)__first) == 0)) {
			return __result;
		}
		var byteCount = ((nint)((uint)__last - (uint)__first));
		return (uint*)((byteCount+(uint)memmove(__result, __first, (uint)byteCount)));
	}
	/// <summary>
	/// A uint has nothing to tear down, so the range is left untouched.
	/// </summary>
	public static void DestroyUIntRange(uint* __first, uint* __last) {
	}
	public static void DestroyStringRange(_STL.basic_string* __first, _STL.basic_string* __last) {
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
	/// The result is how many times n can be halved before it reaches 1: 1 gives 0, 16 gives 4 and
	/// 20 gives 4. The loop stops only when n equals 1, so n must be at least 1.
	/// </summary>
	public static int FloorLog2(int __n) {
		var result = 0;
		if ((__n != 1)) {
			do {
				++result;
				__n >>= 1;
			} while ((__n != 1));
		}
		return result;
	}
	public static _STL.StringLessFunctor* StringLessFunctorConstruct(_STL.StringLessFunctor* self, _STL.basic_string* __unnamed000) {
		return self;
	}
	/// <summary>
	/// A range of more than 16 strings is split at 192 bytes, which is 16 times 12. The first 16
	/// get the guarded insertion sort, which checks for the range start. The rest get the unguarded
	/// sort, which never checks for the start, so it needs an element no greater than any later one
	/// inside that sorted prefix. With 40 strings, 16 are sorted with guards and 24 without. A
	/// range of 16 or fewer gets one guarded pass.
	/// </summary>
	public static void StringFinalInsertionSort(_STL.basic_string* __first, _STL.basic_string* __last, _STL.StringLessFunctor __comp) {
		if (!(((nint)((uint)__last - (uint)__first) / 12 <= 16))) {
			var middle = (_STL.basic_string*)((uint)__first+192);
			StringInsertionSort(__first, middle, __comp);
			StringUnguardedInsertionSort(middle, __last, __comp);
		} else {
			StringInsertionSort(__first, __last, __comp);
		}
	}
	/// <summary>
	/// This copies uints as raw bytes, the same way UIntUninitializedCopy does, and returns the end
	/// of the destination. An empty range returns result without calling memmove.
	/// </summary>
	public static uint* UIntCopyAux(uint* __first, uint* __last, uint* __result, _STL.__true_type* __unnamed003) {
		if (((nint)((uint)__last - (uint)__first) == 0)) {
			return __result;
		}
		var byteCount = ((nint)((uint)__last - (uint)__first));
		return (uint*)((byteCount+(uint)memmove(__result, __first, (uint)byteCount)));
	}
	/// <summary>
	/// The uint element type needs no teardown, so this does nothing.
	/// </summary>
	public static void DestroyUIntRangeByValueType(uint* __first, uint* __last, uint* __unnamed002) {
	}
	/// <summary>
	/// StringDestruct runs on each 12-byte string from first up to but not including last. If first
	/// equals last, nothing is called.
	/// </summary>
	public static void DestroyStringRangeByValueType(_STL.basic_string* __first, _STL.basic_string* __last, _STL.basic_string* __unnamed002) {
		var current = __first;
		if (((nint)((uint)__last - (uint)__first) != 0)) {
			do {
				StringDestruct(current);
				current = (_STL.basic_string*)((uint)current+12);
			} while (((nint)((uint)__last - (uint)current) != 0));
		}
	}
	/// <summary>
	/// The extra 0 argument goes to StringPartialSortAux along with the three bounds and the
	/// comparer.
	/// </summary>
	public static void StringPartialSort(_STL.basic_string* __first, _STL.basic_string* __middle, _STL.basic_string* __last, _STL.StringLessFunctor __comp) {
		StringPartialSortAux(__first, __middle, __last, 0, __comp);
	}
	/// <summary>
	/// Of the three strings, the one whose contents fall in the middle in lexicographic order is
	/// returned as a pointer. Each test compares the character range from StringData to StringEnd.
	/// For example, with a as b, b as c and c as a: a is less than b, b is not less than c, and a
	/// is not less than c, so a is returned, which is the middle value b.
	/// </summary>
	public static _STL.basic_string* StringMedian(_STL.basic_string* __a, _STL.basic_string* __b, _STL.basic_string* __c, _STL.StringLessFunctor __comp) {
		if ((StringCompareRanges(StringData(__a), StringEnd(__a), StringData(__b), StringEnd(__b)) < 0)) {
			if ((StringCompareRanges(StringData(__b), StringEnd(__b), StringData(__c), StringEnd(__c)) < 0)) {
				return __b;
			}
			if ((StringCompareRanges(StringData(__a), StringEnd(__a), StringData(__c), StringEnd(__c)) < 0)) {
				return __c;
			}
			return __a;
		}
		if ((StringCompareRanges(StringData(__a), StringEnd(__a), StringData(__c), StringEnd(__c)) < 0)) {
			return __a;
		}
		if ((StringCompareRanges(StringData(__b), StringEnd(__b), StringData(__c), StringEnd(__c)) < 0)) {
			return __c;
		}
		return __b;
	}
	/// <summary>
	/// The extra 0 argument is passed to StringUnguardedInsertionSortAux. The rule from
	/// StringFinalInsertionSort applies: no start check is made.
	/// </summary>
	public static void StringUnguardedInsertionSort(_STL.basic_string* __first, _STL.basic_string* __last, _STL.StringLessFunctor __comp) {
		StringUnguardedInsertionSortAux(__first, __last, 0, __comp);
	}
	/// <summary>
	/// Uints are copied as bytes with memmove, and the destination end is returned. This works like
	/// UIntCopyAux.
	/// </summary>
	public static uint* UIntCopyPtrs(uint* __first, uint* __last, uint* __result, _STL.__true_type* __unnamed003) {
		if (((nint)((uint)__last - (uint)__first) == 0)) {
			return __result;
		}
		var byteCount = ((nint)((uint)__last - (uint)__first));
		return (uint*)((byteCount+(uint)memmove(__result, __first, (uint)byteCount)));
	}
	/// <summary>
	/// The true_type overload is for element types with nothing to destroy, so its body is empty.
	/// </summary>
	public static void DestroyUIntRangeTrivial(uint* __unnamed000, uint* __unnamed001, _STL.__true_type* __unnamed002) {
	}
	/// <summary>
	/// The first pointer itself is stepped 12 bytes at a time, and each string is destructed up to
	/// last.
	/// </summary>
	public static void DestroyStringRangeNonTrivial(_STL.basic_string* __first, _STL.basic_string* __last, _STL.__false_type* __unnamed002) {
		if (((nint)((uint)__last - (uint)__first) != 0)) {
			do {
				StringDestruct(__first);
				__first = (_STL.basic_string*)((uint)__first+12);
			} while (((nint)((uint)__last - (uint)__first) != 0));
		}
	}
	/// <summary>
	/// x is less than y exactly when comparing their character ranges gives a negative value.
	/// StringMedian and StringLessThan use the same test.
	/// </summary>
	public static bool StringLessCompare(_STL.StringLessFunctor* self, _STL.basic_string* __x, _STL.basic_string* __y) {
		return (StringCompareRanges(StringData(__x), StringEnd(__x), StringData(__y), StringEnd(__y)) < 0);
	}
	/// <summary>
	/// The two strings' contents are exchanged through StringSwapBuffers.
	/// </summary>
	public static void StringIterSwap(_STL.basic_string* __i1, _STL.basic_string* __i2) {
		StringSwapBuffers(__i1, __i2);
	}
	public static void DestroyString(_STL.basic_string* __pointer) {
		StringDestruct(__pointer);
	}
	/// <summary>
	/// This is the same strict less-than test as StringLessCompare, without the functor argument.
	/// </summary>
	public static bool StringLessThan(_STL.basic_string* __x, _STL.basic_string* __y) {
		return (StringCompareRanges(StringData(__x), StringEnd(__x), StringData(__y), StringEnd(__y)) < 0);
	}
	/// <summary>
	/// This always calls StringDestruct on the element. The memory itself is released only when bit 0 of flags
	/// is set, and the same pointer is returned either way.
	/// </summary>
	public static void* StringDeletingDestruct(_STL.basic_string* self, uint flags) {
		StringDestruct(self);
		if (((flags & 1)!= 0)) {
			delete(self);
		}
		return self;
	}
	/// <summary>
	/// The two trailing zeros are passed on to StringMakeHeapAux unchanged.
	/// </summary>
	public static void StringMakeHeap(_STL.basic_string* __first, _STL.basic_string* __last, _STL.StringLessFunctor __comp) {
		StringMakeHeapAux(__first, __last, __comp, 0, 0);
	}
	/// <summary>
	/// Each pass moves the heap's largest string to the last slot and then shrinks the range by one
	/// 12-byte string. remaining holds the byte span stored as a pointer value, and the loop runs
	/// while more than one string is left. With 4 strings, remaining goes 48, 36, 24, 12, so 3 pops
	/// are done.
	/// </summary>
	public static void StringSortHeap(_STL.basic_string* __first, _STL.basic_string* __last, _STL.StringLessFunctor __comp) {
		if (((nint)((uint)__last - (uint)__first) / 12 > 1)) {
			var remaining = ((_STL.basic_string*)((nint)((uint)__last - (uint)__first)));
			do {
				StringPopHeap(__first, __last, __comp);
				__last = (_STL.basic_string*)((uint)__last-12);
				remaining = (_STL.basic_string*)((uint)remaining-12);
			} while (((nint)((uint)remaining / 12) > 1));
		}
	}
	public static void SwapStrings(_STL.basic_string* __x, _STL.basic_string* __y) {
		StringSwapBuffers(__x, __y);
	}
	public static void StringPopHeap(_STL.basic_string* __first, _STL.basic_string* __last, _STL.StringLessFunctor __comp) {
		StringPopHeapAux(__first, __last, 0, __comp);
	}
	/// <summary>
	/// This copies backward from last to first, one 12-byte element at a time, through StringCopyConstruct. It
	/// keeps overlapping ranges correct when the destination lies after the source. offset is the
	/// constant byte distance from each destination element to its source.
	/// </summary>
	public static _STL.basic_string* StringCopyBackwardPtrs(_STL.basic_string* __first, _STL.basic_string* __last, _STL.basic_string* __result, _STL.__false_type* __unnamed003) {
		var current = __result;
		if (((__last-__first) > 0)) {
			// The offset comes from unsigned arithmetic and can be negative, which wraps around
			// correctly when added to current. For example, with first at 100, last at 136 and
			// result at 160, the offset is minus 24. Slot 148 takes string 124, 136 takes 112 and
			// 124 takes 100, and 124 is returned as the new start of the destination.
			var offset = (_STL.basic_string*)((nint)((uint)__last - (uint)__result));
			var count = ((uint)(__last-__first));
			do {
				current = (_STL.basic_string*)((uint)current-12);
				StringCopyConstruct(current, (_STL.basic_string*)((uint)offset+(uint)current));
				--count;
			} while ((count != 0));
		}
		return current;
	}
	/// <summary>
	/// Both last and result step back one string at a time, and each destination slot is
	/// copy-constructed from its source. The return value is the first destination string written,
	/// or result itself if the range is empty.
	/// </summary>
	public static _STL.basic_string* StringCopyBackwardRandomAccess(_STL.basic_string* __first, _STL.basic_string* __last, _STL.basic_string* __result, _STL.random_access_iterator_tag* __unnamed003, int* __unnamed004) {
		if (((__last-__first) > 0)) {
			var count = ((uint)(__last-__first));
			do {
				__last = (_STL.basic_string*)((uint)__last-12);
				__result = (_STL.basic_string*)((uint)__result-12);
				StringCopyConstruct(__result, __last);
				--count;
			} while ((count != 0));
		}
		return __result;
	}
	/// <summary>
	/// This is the placement form: it allocates nothing, ignores the size and returns the address
	/// it was given.
	/// </summary>
	public static void* @new(uint __unnamed000, void* _Where) {
		return _Where;
	}
	/// <summary>
	/// The placement form owns no memory, so there is nothing to release.
	/// </summary>
	public static void delete(void* __unnamed000, void* __unnamed001) {
	}
	/// <summary>
	/// Axis 0 selects x and 1 selects y. Any other value, including negatives or 3, falls through
	/// to z.
	/// </summary>
	public static float Vec3At(GAME.Vec3* self, int axis) {
		if ((axis == 0)) {
			return self->x;
		}

		return (axis==1?self->y:self->z);
	}
	/// <summary>
	/// The same axis rule as Vec3At applies, but a pointer to the component is returned, so writing
	/// through it changes the vector.
	/// </summary>
	public static float* Vec3AtRef(GAME.Vec3* self, int axis) {
		if ((axis == 0)) {
			return &self->x;
		}

		return (axis==1?&self->y:&self->z);
	}
	/// <summary>
	/// This is read-only, with the same mapping as Vec3At: 0 is x, 1 is y and anything else is z.
	/// </summary>
	public static float Vec3Component(GAME.Vec3* self, int axis) {
		if ((axis == 0)) {
			return self->x;
		}

		return (axis==1?self->y:self->z);
	}
	/// <summary>
	/// This returns a writable pointer, with the same axis mapping as Vec3AtRef.
	/// </summary>
	public static float* Vec3ComponentRef(GAME.Vec3* self, int axis) {
		if ((axis == 0)) {
			return &self->x;
		}
		return (axis==1?&self->y:&self->z);
	}
	/// <summary>
	/// No field is set, so x, y and z keep whatever values the memory already held.
	/// </summary>
	public static GAME.Vec3* Vec3Construct(GAME.Vec3* self) {
		return self;
	}
	public static GAME.Vec3* Vec3Construct(GAME.Vec3* self, float x, float y, float z) {
		self->x = x;
		self->y = y;
		self->z = z;
		return self;
	}
	/// <summary>
	/// All three negated values are read into locals before any field is written, so self and v may
	/// be the same vector. Negating a vector in place then gives the right answer.
	/// </summary>
	public static GAME.Vec3* Vec3Minus(GAME.Vec3* self, GAME.Vec3* v) {
		var x = -v->x;
		var y = -v->y;
		var z = -v->z;
		self->x = x;
		self->y = y;
		self->z = z;
		return self;
	}
	/// <summary>
	/// Reading the sums first lets self alias v or w. For example, adding (1, 2, 3) to itself gives
	/// (2, 4, 6).
	/// </summary>
	public static GAME.Vec3* Vec3Add(GAME.Vec3* self, GAME.Vec3* v, GAME.Vec3* w) {
		var x = v->x + w->x;
		var y = v->y + w->y;
		var z = v->z + w->z;
		self->x = x;
		self->y = y;
		self->z = z;
		return self;
	}
	/// <summary>
	/// This is the three-argument overload: self becomes v minus w, computed before writing so
	/// aliasing is allowed. For example, (5, 5, 5) minus (1, 2, 3) gives (4, 3, 2).
	/// </summary>
	public static GAME.Vec3* Vec3Minus(GAME.Vec3* self, GAME.Vec3* v, GAME.Vec3* w) {
		var x = v->x - w->x;
		var y = v->y - w->y;
		var z = v->z - w->z;
		self->x = x;
		self->y = y;
		self->z = z;
		return self;
	}
	public static GAME.Color* ColorConstruct(GAME.Color* self, float _r, float _g, float _b, float _a) {
		self->r = _r;
		self->g = _g;
		self->b = _b;
		self->a = _a;
		return self;
	}
	/// <summary>
	/// The entity pointer is stored 4 bytes into the manager.
	/// </summary>
	public static void MIFManagerSetEntity(GAME.MIFManager* self, GAME.Entity* entity) {
		*(GAME.Entity**)((byte*)self + 4) = entity;
	}
	/// <summary>
	/// The shift right then left by 4 rounds the byte capacity down to whole 16-byte names. An
	/// 80-byte block stays 80, which is 5 names.
	/// </summary>
	public static void NameVectorDestruct(mem.NameVector* self) {
		var start = self->__start;
		if ((start != null)) {
			Deallocate(start, ((uint)((nint)((uint)self->__end_of_storage - (uint)start)>>4) << 4));
		}
	}
	public static mem.AttachedEntityVector* AttachedEntityVectorAssign(mem.AttachedEntityVector* self, mem.AttachedEntityVector* other) {
		AttachedEntityVectorValAssign((_STL.AttachedEntityVectorVal*)self, (_STL.AttachedEntityVectorVal*)other);
		return self;
	}
	/// <summary>
	/// The attach point list starts 60 bytes into the manager, and each entry is 120 bytes. A
	/// 360-byte span gives 3.
	/// </summary>
	public static int MIFManagerGetNumAttachPoints(GAME.MIFManager* self) {
		var attachPoints = (_STL.EditorAttachPointVector*)((byte*)self + 60);
		return ((int)((uint)attachPoints->__finish - (uint)attachPoints->__start) / 120);
	}
	public static GAME.AttachPoint* MIFManagerGetAttachPoint(GAME.MIFManager* self, uint index) {
		var attachPoints = (_STL.EditorAttachPointVector*)((byte*)self + 60);
		var count = (uint)((int)((uint)attachPoints->__finish - (uint)attachPoints->__start) / 120);
		// An index at or past the count returns null instead of reading out of bounds. The result
		// points 4 bytes into the entry, past the leading byte that EditorAttachPointAssign copies separately.
		return ((index >= count) ? null : (GAME.AttachPoint*)((byte*)attachPoints->__start + index * 120 + 4));
	}
	public static int MIFManagerGetSelectedAttachPointIndex(GAME.MIFManager* self) {
		// This reads and writes the int field 72 bytes into the manager, which MIFManagerSetSelectedAttachPointIndex also sets.
		return *(int*)((byte*)self + 72);
	}
	public static void MIFManagerSetSelectedAttachPointIndex(GAME.MIFManager* self, int value) {
		*(int*)((byte*)self + 72) = value;
	}
	/// <summary>
	/// The first bytes of the entity are treated as a string and default-constructed. Any other
	/// bytes in the 16-byte entity are left as they are.
	/// </summary>
	public static GAME.AttachedEntity* AttachedEntityConstruct(GAME.AttachedEntity* self) {
		StringDefaultConstruct((_STL.basic_string*)self);
		return self;
	}
	public static void AttachedEntityDestruct(GAME.AttachedEntity* self) {
		StringDestruct((_STL.basic_string*)self);
	}
	/// <summary>
	/// Only the attach point 4 bytes in is constructed. The leading byte is not set here.
	/// </summary>
	public static GAME.MIFManager.EditorAttachPoint* EditorAttachPointConstruct(GAME.MIFManager.EditorAttachPoint* self) {
		AttachPointConstruct((GAME.AttachPoint*)((byte*)self + 4));
		return self;
	}
	public static void EditorAttachPointDestruct(GAME.MIFManager.EditorAttachPoint* self) {
		AttachPointDestruct((GAME.AttachPoint*)((byte*)self + 4));
	}
	public static void AttachedEntityVectorDestruct(mem.AttachedEntityVector* self) {
		AttachedEntityVectorValDestruct((_STL.AttachedEntityVectorVal*)self);
	}
	public static GAME.Ray* RayConstruct(GAME.Ray* self) {
		return self;
	}
	/// <summary>
	/// The mode is passed on to the transform gizmo 80 bytes into the manager.
	/// </summary>
	public static void MIFManagerSetMode(GAME.MIFManager* self, int mode) {
		TransformGizmoSetMode((GAME.TransformGizmo*)((byte*)self + 80), mode);
	}
	public static void GameStringVectorDestruct(GAME.GameStringVector* self) {
		StringVectorValDestruct((_STL.StringVectorVal*)self);
	}
	/// <summary>
	/// Only the leading byte and the attach point at offset 4 are copied. Bytes 1 to 3 of the entry
	/// keep their old values.
	/// </summary>
	public static GAME.MIFManager.EditorAttachPoint* EditorAttachPointAssign(GAME.MIFManager.EditorAttachPoint* self, GAME.MIFManager.EditorAttachPoint* other) {
		*(byte*)self = *(byte*)other;
		AttachPointAssign((GAME.AttachPoint*)((byte*)self + 4), (GAME.AttachPoint*)((byte*)other + 4));
		return self;
	}
	public static void FusedBoneVectorDestruct(mem.FusedBoneVector* self) {
		FusedBoneVectorValDestruct((_STL.FusedBoneVectorVal*)self);
	}
	/// <summary>
	/// Both lists are cleared, rigid bodies at offset 228 and joints at offset 240, so get_size and
	/// GetJointCount both return 0 afterward.
	/// </summary>
	public static void MIFManagerClearRigidBodiesAndJoints(GAME.MIFManager* self) {
		RigidBodyDescriptionVectorClear((_STL.RigidBodyDescriptionVector*)((byte*)self + 228));
		JointDescriptionVectorClear((_STL.JointDescriptionVector*)((byte*)self + 240));
	}
	/// <summary>
	/// Each rigid body description is 188 bytes, so a 564-byte span gives 3.
	/// </summary>
	public static uint get_size(GAME.MIFManager* self) {
		var rigidBodies = (_STL.RigidBodyDescriptionVector*)((byte*)self + 228);
		return ((uint)((int)((uint)rigidBodies->__finish - (uint)rigidBodies->__start) / 188));
	}
	public static GAME.RigidBodyDescription* GetRigidBodyDescription(GAME.MIFManager* self, uint index) {
		var rigidBodies = (_STL.RigidBodyDescriptionVector*)((byte*)self + 228);
		// The index is not checked against the count. Callers must keep it below get_size().
		return (GAME.RigidBodyDescription*)((index * 188)+(uint)rigidBodies->__start);
	}
	/// <summary>
	/// This returns the same address as GetRigidBodyDescription and likewise has no bounds check.
	/// </summary>
	public static GAME.RigidBodyDescription* GetRigidBodyDescriptionMutable(GAME.MIFManager* self, uint index) {
		var rigidBodies = (_STL.RigidBodyDescriptionVector*)((byte*)self + 228);
		return (GAME.RigidBodyDescription*)((index * 188)+(uint)rigidBodies->__start);
	}
	/// <summary>
	/// Joint descriptions are 48 bytes each, so a 96-byte span gives 2.
	/// </summary>
	public static uint GetJointCount(GAME.MIFManager* self) {
		var joints = (_STL.JointDescriptionVector*)((byte*)self + 240);
		return ((uint)((int)((uint)joints->__finish - (uint)joints->__start) / 48));
	}
	public static GAME.JointDescription* GetJointDescription(GAME.MIFManager* self, uint index) {
		var joints = (_STL.JointDescriptionVector*)((byte*)self + 240);
		// This has no bounds check. The index must be below GetJointCount().
		return (GAME.JointDescription*)((index * 48)+(uint)joints->__start);
	}
	/// <summary>
	/// This returns a writable pointer and has no bounds check, like GetJointDescription.
	/// </summary>
	public static GAME.JointDescription* GetJointDescriptionMutable(GAME.MIFManager* self, uint index) {
		var joints = (_STL.JointDescriptionVector*)((byte*)self + 240);
		return (GAME.JointDescription*)((index * 48)+(uint)joints->__start);
	}
	/// <summary>
	/// Fused bones take 76 bytes each, so a 152-byte span gives 2.
	/// </summary>
	public static uint FusedBoneVectorValSize(_STL.FusedBoneVectorVal* self) {
		return ((uint)((int)((uint)self->__finish - (uint)self->__start) / 76));
	}
	public static GAME.FusedBone* FusedBoneVectorValAt(_STL.FusedBoneVectorVal* self, uint __n) {
		return (GAME.FusedBone*)((__n * 76)+(uint)self->__start);
	}
	public static mem.AttachedEntityVector* AttachedEntityVectorConstruct(mem.AttachedEntityVector* self) {
		self->__start = null;
		self->__finish = null;
		self->__end_of_storage = null;
		return self;
	}
	public static GAME.AttachedEntity* AttachedEntityVectorValBegin(_STL.AttachedEntityVectorVal* self) {
		return self->__start;
	}
	/// <summary>
	/// Attached entities take 16 bytes each, which is also the stride AttachedEntityVectorValAt
	/// uses.
	/// </summary>
	public static uint AttachedEntityVectorValSize(_STL.AttachedEntityVectorVal* self) {
		return ((uint)((nint)((uint)self->__finish - (uint)self->__start) / 16));
	}
	public static GAME.AttachedEntity* AttachedEntityVectorValAt(_STL.AttachedEntityVectorVal* self, uint __n) {
		return (GAME.AttachedEntity*)((__n * 16)+(uint)self->__start);
	}
	public static GAME.AttachedEntity* AttachedEntityVectorValAtMutable(_STL.AttachedEntityVectorVal* self, uint __n) {
		return (GAME.AttachedEntity*)((__n * 16)+(uint)self->__start);
	}
	public static GAME.RigidBodyDescription* RigidBodyDescriptionVectorBegin(_STL.RigidBodyDescriptionVector* self) {
		return self->__start;
	}
	public static uint RigidBodyDescriptionVectorSize(_STL.RigidBodyDescriptionVector* self) {
		return ((uint)((int)((uint)self->__finish - (uint)self->__start) / 188));
	}
	public static GAME.RigidBodyDescription* RigidBodyDescriptionVectorAt(_STL.RigidBodyDescriptionVector* self, uint __n) {
		return (GAME.RigidBodyDescription*)((__n * 188)+(uint)self->__start);
	}
	public static GAME.RigidBodyDescription* RigidBodyDescriptionVectorAtMutable(_STL.RigidBodyDescriptionVector* self, uint __n) {
		return (GAME.RigidBodyDescription*)((__n * 188)+(uint)self->__start);
	}
	/// <summary>
	/// The allocator argument is ignored, and the list starts empty with three null pointers.
	/// </summary>
	public static _STL.RigidBodyDescriptionVector* RigidBodyDescriptionVectorConstruct(_STL.RigidBodyDescriptionVector* self, _STL.RigidBodyDescriptionAllocator* __a) {
		self->__start = null;
		self->__finish = null;
		self->__end_of_storage = null;
		return self;
	}
	public static _STL.RigidBodyDescriptionAllocator* RigidBodyDescriptionAllocatorConstruct(_STL.RigidBodyDescriptionAllocator* self) {
		return self;
	}
	public static void RigidBodyDescriptionAllocatorDestruct(_STL.RigidBodyDescriptionAllocator* self) {
	}
	public static GAME.JointDescription* JointDescriptionVectorBegin(_STL.JointDescriptionVector* self) {
		return self->__start;
	}
	public static GAME.JointDescription* JointDescriptionVectorEnd(_STL.JointDescriptionVector* self) {
		return self->__finish;
	}
	public static uint JointDescriptionVectorSize(_STL.JointDescriptionVector* self) {
		return ((uint)((int)((uint)self->__finish - (uint)self->__start) / 48));
	}
	public static GAME.JointDescription* JointDescriptionVectorAt(_STL.JointDescriptionVector* self, uint __n) {
		return (GAME.JointDescription*)((__n * 48)+(uint)self->__start);
	}
	public static GAME.JointDescription* JointDescriptionVectorAtMutable(_STL.JointDescriptionVector* self, uint __n) {
		return (GAME.JointDescription*)((__n * 48)+(uint)self->__start);
	}
	public static _STL.JointDescriptionVector* JointDescriptionVectorConstruct(_STL.JointDescriptionVector* self, _STL.JointDescriptionAllocator* __a) {
		self->__start = null;
		self->__finish = null;
		self->__end_of_storage = null;
		return self;
	}
	/// <summary>
	/// The byte capacity is rounded to whole 48-byte joints before it goes to Deallocate. The
	/// joints themselves are not destructed here, and a null start frees nothing.
	/// </summary>
	public static void JointDescriptionVectorDestruct(_STL.JointDescriptionVector* self) {
		var start = self->__start;
		if ((start != null)) {
			Deallocate(start, ((uint)((nint)((uint)self->__end_of_storage - (uint)start) / 48) * 48));
		}
	}
	public static _STL.JointDescriptionAllocator* JointDescriptionAllocatorConstruct(_STL.JointDescriptionAllocator* self) {
		return self;
	}
	public static void JointDescriptionAllocatorDestruct(_STL.JointDescriptionAllocator* self) {
	}
	public static GAME.MIFManager.EditorAttachPoint* EditorAttachPointVectorBegin(_STL.EditorAttachPointVector* self) {
		return self->__start;
	}
	public static GAME.MIFManager.EditorAttachPoint* EditorAttachPointVectorEnd(_STL.EditorAttachPointVector* self) {
		return self->__finish;
	}
	public static uint EditorAttachPointVectorSize(_STL.EditorAttachPointVector* self) {
		return ((uint)((int)((uint)self->__finish - (uint)self->__start) / 120));
	}
	public static GAME.MIFManager.EditorAttachPoint* EditorAttachPointVectorAt(_STL.EditorAttachPointVector* self, uint __n) {
		return (GAME.MIFManager.EditorAttachPoint*)((__n * 120)+(uint)self->__start);
	}
	public static GAME.MIFManager.EditorAttachPoint* EditorAttachPointVectorAtMutable(_STL.EditorAttachPointVector* self, uint __n) {
		return (GAME.MIFManager.EditorAttachPoint*)((__n * 120)+(uint)self->__start);
	}
	public static _STL.EditorAttachPointVector* EditorAttachPointVectorConstruct(_STL.EditorAttachPointVector* self, _STL.EditorAttachPointAllocator* __a) {
		self->__start = null;
		self->__finish = null;
		self->__end_of_storage = null;
		return self;
	}
	public static void EditorAttachPointVectorClear(_STL.EditorAttachPointVector* self) {
		// This hands the list's whole used range, from start to finish, to EditorAttachPointVectorErase.
		EditorAttachPointVectorErase(self, self->__start, self->__finish);
	}
	public static _STL.EditorAttachPointAllocator* EditorAttachPointAllocatorConstruct(_STL.EditorAttachPointAllocator* self) {
		return self;
	}
	public static void EditorAttachPointAllocatorDestruct(_STL.EditorAttachPointAllocator* self) {
	}
	public static mem.NameVector* NameVectorConstruct(mem.NameVector* self) {
		self->__start = null;
		self->__finish = null;
		self->__end_of_storage = null;
		return self;
	}
	/// <summary>
	/// Names are 16 bytes each, so a 48-byte span gives 3.
	/// </summary>
	public static uint NameVectorValSize(_STL.NameVectorVal* self) {
		return ((uint)((nint)((uint)self->__finish - (uint)self->__start) / 16));
	}
	public static GAME.Name* NameVectorValAt(_STL.NameVectorVal* self, uint __n) {
		return (GAME.Name*)((__n * 16)+(uint)self->__start);
	}
	public static void NameVectorValDestruct(_STL.NameVectorVal* self) {
		var start = self->__start;
		if ((start != null)) {
			Deallocate(start, ((uint)((nint)((uint)self->__end_of_storage - (uint)start)>>4) << 4));
		}
	}
	/// <summary>
	/// Create-entity records take 24 bytes each, so a 72-byte span gives 3.
	/// </summary>
	public static uint CreateEntityVectorSize(_STL.CreateEntityVector* self) {
		return ((uint)((int)((uint)self->__finish - (uint)self->__start) / 24));
	}
	public static GAME.CreateEntity* CreateEntityVectorAt(_STL.CreateEntityVector* self, uint __n) {
		return (GAME.CreateEntity*)((__n * 24)+(uint)self->__start);
	}
	public static _STL.CreateEntityVector* CreateEntityVectorConstruct(_STL.CreateEntityVector* self, _STL.CreateEntityAllocator* __a) {
		self->__start = null;
		self->__finish = null;
		self->__end_of_storage = null;
		return self;
	}
	public static _STL.CreateEntityAllocator* CreateEntityAllocatorConstruct(_STL.CreateEntityAllocator* self) {
		return self;
	}
	public static void CreateEntityAllocatorDestruct(_STL.CreateEntityAllocator* self) {
	}
	public static GAME.FusedBone* FusedBoneVectorValBegin(_STL.FusedBoneVectorVal* self) {
		return self->__start;
	}
	/// <summary>
	/// The capacity is freed in whole 76-byte units, and a null start is skipped.
	/// </summary>
	public static void FusedBoneVectorBaseDestruct(_STL.FusedBoneVectorBase* self) {
		var start = self->__start;
		if ((start != null)) {
			Deallocate(start, ((uint)((nint)((uint)self->__end_of_storage - (uint)start) / 76) * 76));
		}
	}
	public static GAME.AttachedEntity* AttachedEntityVectorValBeginMutable(_STL.AttachedEntityVectorVal* self) {
		return self->__start;
	}
	public static GAME.AttachedEntity* AttachedEntityVectorValEnd(_STL.AttachedEntityVectorVal* self) {
		return self->__finish;
	}
	public static _STL.AttachedEntityVectorVal* AttachedEntityVectorValConstruct(_STL.AttachedEntityVectorVal* self, _STL.AttachedEntityAllocator* __a) {
		self->__start = null;
		self->__finish = null;
		self->__end_of_storage = null;
		return self;
	}
	public static void AttachedEntityVectorBaseDestruct(_STL.AttachedEntityVectorBase* self) {
		var start = self->__start;
		if ((start != null)) {
			Deallocate(start, ((uint)((nint)((uint)self->__end_of_storage - (uint)start)>>4) << 4));
		}
	}
	public static _STL.AttachedEntityAllocator* AttachedEntityAllocatorConstruct(_STL.AttachedEntityAllocator* self) {
		return self;
	}
	public static void AttachedEntityAllocatorDestruct(_STL.AttachedEntityAllocator* self) {
	}
	public static GAME.RigidBodyDescription* RigidBodyDescriptionVectorBeginMutable(_STL.RigidBodyDescriptionVector* self) {
		return self->__start;
	}
	public static GAME.RigidBodyDescription* RigidBodyDescriptionVectorEnd(_STL.RigidBodyDescriptionVector* self) {
		return self->__finish;
	}
	/// <summary>
	/// Passing 0 to the proxy sets the end-of-storage slot at byte 8 to null, so the base starts
	/// empty with all three pointers null.
	/// </summary>
	public static _STL.RigidBodyDescriptionVectorBase* RigidBodyDescriptionVectorBaseConstruct(_STL.RigidBodyDescriptionVectorBase* self, _STL.RigidBodyDescriptionAllocator* __a) {
		self->__start = null;
		self->__finish = null;
		RigidBodyDescriptionAllocProxyConstruct((_STL.RigidBodyDescriptionAllocProxy*)((byte*)self + 8), __a, 0);
		return self;
	}
	public static void RigidBodyDescriptionVectorBaseDestruct(_STL.RigidBodyDescriptionVectorBase* self) {
		var start = self->__start;
		if ((start != null)) {
			Deallocate(start, ((uint)((nint)((uint)self->__end_of_storage - (uint)start) / 188) * 188));
		}
	}
	public static GAME.JointDescription* JointDescriptionVectorBeginMutable(_STL.JointDescriptionVector* self) {
		return self->__start;
	}
	public static _STL.JointDescriptionVectorBase* JointDescriptionVectorBaseConstruct(_STL.JointDescriptionVectorBase* self, _STL.JointDescriptionAllocator* __a) {
		self->__start = null;
		self->__finish = null;
		JointDescriptionAllocProxyConstruct((_STL.JointDescriptionAllocProxy*)((byte*)self + 8), __a, 0);
		return self;
	}
	public static void JointDescriptionVectorBaseDestruct(_STL.JointDescriptionVectorBase* self) {
		var start = self->__start;
		if ((start != null)) {
			Deallocate(start, ((uint)((nint)((uint)self->__end_of_storage - (uint)start) / 48) * 48));
		}
	}
	public static GAME.MIFManager.EditorAttachPoint* EditorAttachPointVectorBeginMutable(_STL.EditorAttachPointVector* self) {
		return self->__start;
	}
	public static _STL.EditorAttachPointVectorBase* EditorAttachPointVectorBaseConstruct(_STL.EditorAttachPointVectorBase* self, _STL.EditorAttachPointAllocator* __a) {
		self->__start = null;
		self->__finish = null;
		EditorAttachPointAllocProxyConstruct((_STL.EditorAttachPointAllocProxy*)((byte*)self + 8), __a, 0);
		return self;
	}
	/// <summary>
	/// The capacity is freed in whole 120-byte units. The attach point entries are not destructed
	/// here.
	/// </summary>
	public static void EditorAttachPointVectorBaseDestruct(_STL.EditorAttachPointVectorBase* self) {
		var start = self->__start;
		if ((start != null)) {
			Deallocate(start, ((uint)((nint)((uint)self->__end_of_storage - (uint)start) / 120) * 120));
		}
	}
	public static GAME.Name* NameVectorValBegin(_STL.NameVectorVal* self) {
		return self->__start;
	}
	public static _STL.NameVectorVal* NameVectorValConstruct(_STL.NameVectorVal* self, _STL.NameAllocator* __a) {
		self->__start = null;
		self->__finish = null;
		self->__end_of_storage = null;
		return self;
	}
	/// <summary>
	/// As in NameVectorDestruct, the capacity is rounded to 16-byte names and freed only when start
	/// is non-null.
	/// </summary>
	public static void NameVectorBaseDestruct(_STL.NameVectorBase* self) {
		var start = self->__start;
		if ((start != null)) {
			Deallocate(start, ((uint)((nint)((uint)self->__end_of_storage - (uint)start)>>4) << 4));
		}
	}
	public static _STL.NameAllocator* NameAllocatorConstruct(_STL.NameAllocator* self) {
		return self;
	}
}
