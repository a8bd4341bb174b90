/*
 * Backs a model viewer. A ViewerBackend struct holds the entity, the camera angles and distance,
 * the animation time, view flags, an attach-point manager, and an FFD manager made of eight
 * transform gizmos. The functions here read, clamp and forward those values. Update pushes the
 * stored animation time and pose into the entity and the attach manager, advances the region, and
 * then moves the gizmos to the skeleton joints. The rest are container helpers on raw memory: a
 * four-way unrolled string search, bit iterators over 32-bit words, vector destructors that free
 * capacity worked out from element sizes, and red-black tree map accessors whose value sits 16
 * bytes into each node.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

internal unsafe partial class Module
{
    public unsafe static _STL.basic_string* FindString(_STL.basic_string* __first, _STL.basic_string* __last, _STL.basic_string* __val, _STL.random_access_iterator_tag* __unnamed003)
    {
        // The strings are 12 bytes each, so this is the element count divided by four, which is
        // the number of unrolled four-compare rounds. For example, 7 strings give 1 round, and the
        // 3 left over are handled after the loop.
        int i = (int)(((byte*)__last - (byte*)__first) / 12 >> 2);
        while (i > 0)
        {
            // A match requires equal sizes before the character compare runs. This means
            // CharTraitsCompare only ever reads as many characters as both strings hold.
            if (StringSize(__first) == StringSize(__val) && CharTraitsCompare(StringData(__first), StringData(__val), StringSize(__first)) == 0)
            {
                return __first;
            }
            // Each step advances by one 12-byte string. After a full round, __first has moved 48
            // bytes.
            __first = (_STL.basic_string*)((byte*)__first + 12);
            if (StringSize(__first) == StringSize(__val) && CharTraitsCompare(StringData(__first), StringData(__val), StringSize(__first)) == 0)
            {
                return __first;
            }
            __first = (_STL.basic_string*)((byte*)__first + 12);
            if (StringSize(__first) == StringSize(__val) && CharTraitsCompare(StringData(__first), StringData(__val), StringSize(__first)) == 0)
            {
                return __first;
            }
            __first = (_STL.basic_string*)((byte*)__first + 12);
            if (StringEquals(__first, __val))
            {
                return __first;
            }
            __first = (_STL.basic_string*)((byte*)__first + 12);
            i--;
        }
        // The element count left after the rounds is always 0 to 3. Each case falls through to the
        // next smaller one, so 3 leftovers get three checks and 0 leftovers get none.
        int remaining = (int)(((byte*)__last - (byte*)__first) / 12);
        if (remaining == 3)
        {
            if (StringEquals(__first, __val))
            {
                return __first;
            }
            __first = (_STL.basic_string*)((byte*)__first + 12);
            remaining = 2;
        }
        if (remaining == 2)
        {
            if (StringSize(__first) == StringSize(__val) && CharTraitsCompare(StringData(__first), StringData(__val), StringSize(__first)) == 0)
            {
                return __first;
            }
            __first = (_STL.basic_string*)((byte*)__first + 12);
            remaining = 1;
        }
        if (remaining == 1)
        {
            if (StringSize(__first) == StringSize(__val) && CharTraitsCompare(StringData(__first), StringData(__val), StringSize(__first)) == 0)
            {
                return __first;
            }
        }
        // Returning __last signals that no string in the range matched.
        return __last;
    }

    [SpecialName]
    public unsafe static Viewer.FFDManager* FFDManagerConstruct(Viewer.FFDManager* c)
    {
        // The manager's storage begins with eight consecutive gizmos. Each is 148 bytes, so the
        // gizmos span 1184 bytes starting at c itself.
        uint i = 8U;
        GAME.TransformGizmo* gizmo = (GAME.TransformGizmo*)c;
        do
        {
            // Each gizmo is constructed in place, in order, at offsets 0, 148, 296 and so on.
            TransformGizmoConstruct(gizmo);
            gizmo = (GAME.TransformGizmo*)((byte*)gizmo + 148);
            i -= 1U;
        } while (i > 0U);
        // The same pointer is returned, so a caller can chain construction.
        return c;
    }

    public unsafe static void FFDManagerDestruct(Viewer.FFDManager* c)
    {
    }

    public unsafe static void FFDManagerDraw(Viewer.FFDManager* c, GAME.GraphicsCanvas* canvas, GAME.Camera* camera, GAME.Viewport* viewport)
    {
        uint i = 8U;
        GAME.TransformGizmo* gizmo = (GAME.TransformGizmo*)c;
        do
        {
            // All eight gizmos are drawn with the same canvas, camera and viewport, in storage
            // order.
            TransformGizmoDraw(gizmo, canvas, camera, viewport);
            gizmo = (GAME.TransformGizmo*)((byte*)gizmo + 148);
            i -= 1U;
        } while (i > 0U);
    }

    public unsafe static void FFDManagerUpdateFromEntity(Viewer.FFDManager* c, GAME.ViewerEntity* entity)
    {
        int i = 0;
        GAME.TransformGizmo* gizmo = (GAME.TransformGizmo*)c;
        do
        {
            // Gizmo i is placed at skeleton joint i, for joints 0 through 7. The joint position is
            // written directly into the gizmo's transform at byte offset 36 within that transform.
            SkeletonGetJointPosition(ViewerEntityGetSkeleton(entity), i, (GAME.Vec3*)((byte*)TransformGizmoGetTransform(gizmo) + 36));
            i++;
            gizmo = (GAME.TransformGizmo*)((byte*)gizmo + 148);
        } while (i < 8);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public unsafe static bool FFDManagerOnInput(Viewer.FFDManager* c, GAME.Camera* camera, GAME.Viewport* viewport, int button, int state, GAME.Vec2* position)
    {
        uint i = 8U;
        GAME.TransformGizmo* gizmo = (GAME.TransformGizmo*)c;
        do
        {
            // Every gizmo receives the same event. The loop does not stop early based on any
            // single gizmo.
            TransformGizmoOnInput(gizmo, camera, viewport, button, state, position);
            gizmo = (GAME.TransformGizmo*)((byte*)gizmo + 148);
            i -= 1U;
        } while (i > 0U);
        // The result is true once all eight gizmos have seen the event.
        return true;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public unsafe static bool FFDManagerRaycast(Viewer.FFDManager* c, GAME.Camera* camera, GAME.Viewport* viewport, GAME.Vec2* position)
    {
        uint i = 8U;
        GAME.TransformGizmo* gizmo = (GAME.TransformGizmo*)c;
        do
        {
            // Each of the eight gizmos is raycast. The method then reports true no matter what the
            // individual calls return.
            TransformGizmoRaycast(gizmo, camera, viewport, position);
            gizmo = (GAME.TransformGizmo*)((byte*)gizmo + 148);
            i -= 1U;
        } while (i > 0u);
        return true;
    }

    public unsafe static void BoneDestruct(GAME.GraphicsMesh.Bone* c)
    {
        // The bone's string member sits 16 bytes into the bone. Destroying it is the only cleanup
        // this destructor performs.
        StringDestruct((_STL.basic_string*)((byte*)c + 16));
    }

    public unsafe static void CallbackPointDestruct(GAME.GraphicsAnim.CallbackPoint* c)
    {
        // As with Bone, the only owned member released here is the string at byte offset 16.
        StringDestruct((_STL.basic_string*)((byte*)c + 16));
    }

    public unsafe static void DestroyCharRange(sbyte* __unnamed000, sbyte* __unnamed001)
    {
    }

    public unsafe static sbyte* CopyChars(sbyte* __first, sbyte* __last, sbyte* __result)
    {
        // An empty range returns __result without calling memmove. Otherwise, memmove copies
        // (__last - __first) bytes, which may overlap, and the returned pointer is one past the
        // last byte written. For example, copying 5 bytes to R returns R + 5.
        return ((__last - __first != 0) ? ((sbyte*)memmove(__result, __first, (uint)(__last - __first)) + (__last - __first)) : (__result));
    }

    public unsafe static uint HashUInt(_STL.hash_uint* c, uint __x)
    {
        // The hash of an unsigned integer is the value itself.
        return __x;
    }

    [SpecialName]
    public unsafe static _STL._Bit_reference* BitReferenceConstruct(_STL._Bit_reference* c, uint* __x, uint __y)
    {
        // The reference addresses a single bit: p is the word that holds it, and mask has that bit
        // set.
        c->p = __x;
        c->mask = __y;
        return c;
    }

    public unsafe static void BitIteratorIncrement(_STL._Bit_iterator_base* c)
    {
        // Offsets run 0 to 31 within a 32-bit word. Stepping past bit 31 wraps to bit 0 of the
        // next word.
        uint oldOffset = c->offset;
        c->offset = oldOffset + 1;
        if (oldOffset == 31)
        {
            c->offset = 0;
            c->p++;
        }
    }

    public unsafe static void BitIteratorDecrement(_STL._Bit_iterator_base* c)
    {
        // This mirrors the increment. Decrementing from bit 0 sets offset to 31 and moves p back
        // one word. The unsigned wrap of 0 - 1 is overwritten before it is used.
        uint oldOffset = c->offset;
        c->offset = oldOffset - 1;
        if (oldOffset == 0)
        {
            c->offset = 31;
            c->p--;
        }
    }

    [SpecialName]
    public unsafe static _STL._Bit_iterator_base* BitIteratorBaseConstruct(_STL._Bit_iterator_base* c)
    {
        // A default-constructed base has a null word pointer and offset 0, so two default bases
        // compare equal.
        c->p = null;
        c->offset = 0U;
        return c;
    }

    [SpecialName]
    public unsafe static _STL._Bit_iterator_base* BitIteratorBaseConstruct(_STL._Bit_iterator_base* c, uint* __x, uint __y)
    {
        c->p = __x;
        c->offset = __y;
        return c;
    }

    /// <summary>
    /// Division truncates toward zero, so a negative remainder means one word too far forward. For
    /// example, offset 2 and __i = -5 give bit -3: p moves by 0, then the offset becomes 29 and p
    /// steps back one word.
    /// </summary>
    public unsafe static void BitIteratorAdvance(_STL._Bit_iterator_base* c, int __i)
    {
        // Positive moves carry whole words into p. For example, offset 30 with __i = 5 gives bit
        // 35: p advances one word and the offset becomes 3.
        int bit = __i + (int)c->offset;
        c->p += bit / 32;
        bit %= 32;
        if (-1 < bit)
        {
            c->offset = (uint)bit;
            return;
        }
        c->offset = (uint)(bit + 32);
        c->p--;
    }

    public unsafe static int BitIteratorDifference(_STL._Bit_iterator_base* c, _STL._Bit_iterator_base* __x)
    {
        // The byte distance is shifted right by 2 to count 4-byte words, then scaled to bits, and
        // the two offsets are applied. For example, two words apart with c->offset 3 and
        // __x->offset 30 gives 64 - 30 + 3 = 37 bits.
        return (int)(((byte*)c->p - (byte*)__x->p) >> 2) * 32 - (int)__x->offset + (int)c->offset;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public unsafe static bool BitIteratorNotEqual(_STL._Bit_iterator_base* __x, _STL._Bit_iterator_base* __y)
    {
        // Two bit iterators are equal only when both the word pointer and the bit offset match.
        return (__y->p != __x->p || __y->offset != __x->offset);
    }

    [SpecialName]
    [return: MarshalAs(UnmanagedType.U1)]
    public unsafe static bool TreeIteratorEquals(_STL._Rb_tree_base_iterator* c, _STL._Rb_tree_base_iterator* __y)
    {
        // Tree iterators are compared by node identity alone.
        return c->_Node == __y->_Node;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public unsafe static bool TreeIteratorNotEquals(_STL._Rb_tree_base_iterator* c, _STL._Rb_tree_base_iterator* __y)
    {
        return c->_Node != __y->_Node;
    }

    public static float floorf(float _X)
    {
        // The float is widened to double for floor, then narrowed back.
        return (float)floor(_X);
    }

    [SpecialName]
    public unsafe static GAME.Vec2* Vec2Construct(GAME.Vec2* c, float x, float y)
    {
        c->x = x;
        c->y = y;
        return c;
    }

    public static float Min(float x, float y)
    {
        return ((x < y) ? x : y);
    }

    public static float Max(float x, float y)
    {
        return ((x > y) ? x : y);
    }

    public static float Clamp(float x, float min, float max)
    {
        // The lower bound is applied first, then the upper. If min exceeds max, max wins. For
        // example, Clamp(5, 10, 3) gives 3.
        float raised = ((x > min) ? x : min);
        return (raised < max ? raised : max);
    }

    public static float Wrap(float x, float min, float max)
    {
        // This maps x into [min, max) by shifting whole periods.
        float period = max - min;
        if (x < min)
        {
            // Values below min are raised by whole periods. With min 0 and max 10, x = -3 gives
            // floor(13/10) = 1, so x becomes 7. x = -10 gives floor(20/10) = 2, so x becomes
            // exactly 10.
            x = (float)floor((max - x) / period) * period + x;
        }
        // This second check also catches a value that the first step lifted onto max. In the x =
        // -10 example, 10 - floor(10/10)*10 gives 0. With x = 25, the result is 25 - 20 = 5.
        if (x >= max)
        {
            x = x - (float)floor((x - min) / period) * period;
        }
        return x;
    }

    public static float Floor(float x)
    {
        return (float)floor(x);
    }

    public static float Round(float x)
    {
        // Halves round upward, so 2.5 gives 3 and -2.5 gives -2.
        return (float)floor(x + 0.5f);
    }

    [SpecialName]
    public unsafe static GAME.Vec3* Vec3ConstructScaled(GAME.Vec3* c, GAME.Vec3* v, float x)
    {
        // Each component of v is multiplied by the same scalar x. v itself is left unchanged.
        c->x = v->x * x;
        c->y = v->y * x;
        c->z = v->z * x;
        return c;
    }

    [SpecialName]
    public unsafe static GAME.Color* ColorConstruct(GAME.Color* c)
    {
        // No fields are written, so the color's contents are whatever the storage already held.
        return c;
    }

    public unsafe static void SoundMapDestruct(_STL.SoundMap* c)
    {
        // The map owns only its tree. Destroying the tree releases all nodes.
        SoundTreeDestruct(&c->_M_t);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public unsafe static bool OnInput(Viewer.ViewerBackend* c, int button, int state, GAME.Vec2* position)
    {
        // In FFD mode, the gizmos see the input first. Their result does not decide the return
        // value.
        if (c->ffdMode)
        {
            FFDManagerOnInput(&c->ffdManager, &c->camera, &c->viewport, button, state, position);
        }
        // Only the attach manager's answer is returned. It is consulted only while attachments are
        // drawn. With attachments off, the result is always false.
        if (c->drawAttachments)
        {
            return MIFManagerOnInput(&c->attachManager, &c->camera, &c->viewport, button, state, position);
        }
        return false;
    }

    public unsafe static void SetViewMesh(Viewer.ViewerBackend* c, [MarshalAs(UnmanagedType.U1)] bool viewMesh)
    {
        c->viewMesh = viewMesh;
    }

    public unsafe static void SetFFDMode(Viewer.ViewerBackend* c, [MarshalAs(UnmanagedType.U1)] bool _ffdMode)
    {
        // The FFD manager is set up from the entity only when the mode is being turned on. This
        // happens before the entity is switched, and the backend flag is stored last.
        if (_ffdMode)
        {
            FFDManagerSetup(&c->ffdManager, c->entity);
        }
        ViewerEntitySetFFDMode(c->entity, _ffdMode);
        c->ffdMode = _ffdMode;
    }

    public unsafe static void SetViewHitBoxes(Viewer.ViewerBackend* c, [MarshalAs(UnmanagedType.U1)] bool viewHitBoxes)
    {
        c->viewHitBoxes = viewHitBoxes;
    }

    public unsafe static void SetViewAnimation(Viewer.ViewerBackend* c, [MarshalAs(UnmanagedType.U1)] bool viewAnimation)
    {
        ViewerEntitySetViewAnimation(c->entity, viewAnimation);
    }

    public unsafe static void SetViewAttachments(Viewer.ViewerBackend* c, [MarshalAs(UnmanagedType.U1)] bool viewAttachments)
    {
        c->drawAttachments = viewAttachments;
    }

    public unsafe static int GetNumBones(Viewer.ViewerBackend* c)
    {
        GAME.GraphicsMesh* mesh = ViewerEntityGetMesh(c->entity);
        // An entity without a mesh reports zero bones rather than reading a null mesh.
        if (mesh == null)
        {
            return 0;
        }
        return (int)GraphicsMeshGetNumBones(mesh);
    }

    public unsafe static int GetNumAttachPoints(Viewer.ViewerBackend* c)
    {
        return MIFManagerGetNumAttachPoints(&c->attachManager);
    }

    public unsafe static GAME.AttachPoint* GetAttachPoint(Viewer.ViewerBackend* c, uint i)
    {
        return MIFManagerGetAttachPoint(&c->attachManager, i);
    }

    public unsafe static void SelectAttachPoint(Viewer.ViewerBackend* c, int i)
    {
        MIFManagerSelectAttachPoint(&c->attachManager, i);
    }

    public unsafe static GAME.AttachPoint* GetSelectedAttachPoint(Viewer.ViewerBackend* c)
    {
        GAME.MIFManager* manager = &c->attachManager;
        int index = MIFManagerGetSelectedAttachPointIndex(manager);
        // An index of -1 means no attach point is selected, so null is returned instead of
        // indexing the manager.
        if (index == -1)
        {
            return null;
        }
        return MIFManagerGetAttachPoint(manager, (uint)index);
    }

    public unsafe static void SetSelectedAttachPointName(Viewer.ViewerBackend* c, sbyte* newName)
    {
        GAME.MIFManager* manager = &c->attachManager;
        // This and the following setters act on whatever index the manager currently reports as
        // selected. No null check is made here.
        MIFManagerSetAttachPointName(manager, MIFManagerGetSelectedAttachPointIndex(manager), newName);
    }

    public unsafe static void SetSelectedAttachPointBone(Viewer.ViewerBackend* c, sbyte* newBone)
    {
        GAME.MIFManager* manager = &c->attachManager;
        MIFManagerSetAttachPointBone(manager, MIFManagerGetSelectedAttachPointIndex(manager), newBone);
    }

    public unsafe static void SetSelectedAttachPointRecordName(Viewer.ViewerBackend* c, _STL.basic_string* recordName)
    {
        GAME.MIFManager* manager = &c->attachManager;
        MIFManagerSetAttachPointRecordName(manager, MIFManagerGetSelectedAttachPointIndex(manager), recordName);
    }

    public unsafe static void UnselectAttachPoint(Viewer.ViewerBackend* c)
    {
        MIFManagerUnselectAttachPoint(&c->attachManager);
    }

    public unsafe static void SetSelectedAttachPointBlend(Viewer.ViewerBackend* c, int i)
    {
        GAME.MIFManager* manager = &c->attachManager;
        MIFManagerSetAttachPointBlend(manager, MIFManagerGetSelectedAttachPointIndex(manager), i);
    }

    public unsafe static int GetSelectedAttachPointFrame(Viewer.ViewerBackend* c)
    {
        GAME.MIFManager* manager = &c->attachManager;
        return MIFManagerGetAttachPointFrame(manager, MIFManagerGetSelectedAttachPointIndex(manager));
    }

    public unsafe static _STL.basic_string* GetSelectedAttachPointEmitter(Viewer.ViewerBackend* c, int i)
    {
        GAME.MIFManager* manager = &c->attachManager;
        return MIFManagerGetAttachPointEmitter(manager, MIFManagerGetSelectedAttachPointIndex(manager), i);
    }

    public unsafe static _STL.basic_string* GetEntityName(Viewer.ViewerBackend* c)
    {
        return &c->entityName;
    }

    public unsafe static void SetAttachMode(Viewer.ViewerBackend* c, int mode)
    {
        MIFManagerSetMode(&c->attachManager, mode);
    }

    public unsafe static GAME.MIFManager* GetMIFManager(Viewer.ViewerBackend* c)
    {
        return &c->attachManager;
    }

    public unsafe static void SetEntityFlag(Viewer.ViewerBackend* c, [MarshalAs(UnmanagedType.U1)] bool value)
    {
        ViewerEntitySetFlag(c->entity, value);
    }

    public unsafe static void SetCameraYaw(Viewer.ViewerBackend* c, float cameraYaw)
    {
        c->cameraYaw = cameraYaw;
        // Each camera setter stores its value and then calls UpdateCamera, so the camera always
        // reflects the latest yaw, pitch and distance.
        UpdateCamera(c);
    }

    public unsafe static void SetCameraPitch(Viewer.ViewerBackend* c, float cameraPitch)
    {
        // Pitch is kept strictly inside plus and minus a quarter turn, Epsilon short of each pole.
        // Out-of-range values are clamped, not wrapped.
        float limit = Pi * 0.5f - Epsilon;
        float raised = cameraPitch > -limit ? cameraPitch : -limit;
        c->cameraPitch = raised < limit ? raised : limit;
        UpdateCamera(c);
    }

    public unsafe static void SetCameraDistance(Viewer.ViewerBackend* c, float cameraDistance)
    {
        // Distance is clamped to the range 0.1 to 50. For example, 0 becomes 0.1 and 80 becomes
        // 50.
        float distance = cameraDistance > 0.1f ? cameraDistance : 0.1f;
        c->cameraDistance = distance < 50f ? distance : 50f;
        UpdateCamera(c);
    }

    public unsafe static void SetAnimTime(Viewer.ViewerBackend* c, int time)
    {
        GAME.GraphicsAnim* anim = ViewerEntityGetAnim(c->entity);

        if (anim != null)
        {
            // This is the time of the last frame in milliseconds. For example, 31 frames at 30 fps
            // give 30 * 1000 / 30 = 1000.
            float lastFrameTime = (float)(GraphicsAnimGetNumFrames(anim) - 1u) * 1000f / GraphicsAnimGetFrameRate(anim);
            float roundedLastFrameTime = (float)floor(lastFrameTime + 0.5f);
            // The time is wrapped into [0, last frame time + 1), so every frame time, including
            // the last, is reachable. With a last frame at 1000, an input of 1001 becomes 0 and -1
            // becomes 1000.
            c->animTime = (int)Wrap((float)time, 0f, roundedLastFrameTime + 1f);
            return;
        }
        // Without an animation, the stored time is reset to 0.
        c->animTime = 0;
    }

    public unsafe static void SetWireframe(Viewer.ViewerBackend* c, [MarshalAs(UnmanagedType.U1)] bool wireframe)
    {
        c->wireframe = wireframe;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public unsafe static bool GetWireframe(Viewer.ViewerBackend* c)
    {
        return c->wireframe;
    }

    public unsafe static int GetAnimTime(Viewer.ViewerBackend* c)
    {
        return c->animTime;
    }

    public unsafe static float GetCameraYaw(Viewer.ViewerBackend* c)
    {
        return c->cameraYaw;
    }

    public unsafe static float GetCameraPitch(Viewer.ViewerBackend* c)
    {
        return c->cameraPitch;
    }

    public unsafe static float GetCameraDistance(Viewer.ViewerBackend* c)
    {
        return c->cameraDistance;
    }

    public unsafe static GAME.Camera* GetCamera(Viewer.ViewerBackend* c)
    {
        return &c->camera;
    }

    public unsafe static GAME.Region* GetRegion(Viewer.ViewerBackend* c)
    {
        return c->region;
    }

    public unsafe static GAME.Color* GetBackgroundColor(Viewer.ViewerBackend* c, GAME.Color* e)
    {
        *e = c->backgroundColor;
        return e;
    }

    public unsafe static GAME.GraphicsMesh* GetMesh(Viewer.ViewerBackend* c)
    {
        return ViewerEntityGetMesh(c->entity);
    }

    public unsafe static GAME.GraphicsAnim* GetAnim(Viewer.ViewerBackend* c)
    {
        return ViewerEntityGetAnim(c->entity);
    }

    public unsafe static void GeneratePreviewAttach(Viewer.ViewerBackend* c)
    {
        MIFManagerGeneratePreviewAttach(&c->attachManager);
    }

    public unsafe static void Update(Viewer.ViewerBackend* c)
    {
        GAME.Timer* timer = &c->timer;

        TimerPause(timer, false);

        // The elapsed value read here is what later advances the region.
        int elapsed = TimerRead(timer);

        // The backend's animTime is pushed into the entity before the pose is read. This way, the
        // attach manager receives the pose for the current time.
        ViewerEntitySetAnimTime(c->entity, c->animTime);

        MIFManagerSetPose(&c->attachManager, ViewerEntityGetPose(c->entity));

        TimerPause(timer, false);

        GAME.Region* region = c->region;

        // The region is optional. Without one, only the entity, the attach manager and the gizmos
        // are updated.
        if (region != null)
        {
            RegionUpdate(region, elapsed);
        }

        // The gizmos are moved to the joint positions last, after the entity's animation time has
        // been set.
        FFDManagerUpdateFromEntity(&c->ffdManager, c->entity);
    }

    public unsafe static void GraphicsNormalRendererDestruct(GAME.GraphicsNormalRenderer* c)
    {
        // The normal renderer's cleanup is entirely the scene renderer's, reached by
        // reinterpreting the pointer.
        GraphicsSceneRendererDestruct((GAME.GraphicsSceneRenderer*)c);
    }

    public unsafe static void RenderableEntryVectorDestruct(mem.RenderableEntryVector* c)
    {
        byte* storage = (byte*)c->start;
        if (storage != null)
        {
            // Capacity in bytes is the distance to endOfStorage, rounded down to whole 36-byte
            // entries. A null start means nothing was allocated, so nothing is freed.
            Deallocate(storage, (uint)(((byte*)c->endOfStorage - storage) / 36 * 36));
        }
    }

    public unsafe static void TriMeshVectorDestruct(mem.TriMeshVector* c)
    {
        byte* storage = (byte*)c->start;
        if (storage != null)
        {
            // The same rule applies with 96-byte elements.
            Deallocate(storage, (uint)(((byte*)c->endOfStorage - storage) / 96 * 96));
        }
    }

    public unsafe static void BuildingVectorDestruct(mem.BuildingVector* c)
    {
        // The building vector is released through the generic object vector destructor, by
        // treating its storage as that type.
        ObjectVectorDestruct((_STL.ObjectVector*)c);
    }

    public unsafe static void TileVectorDestruct(_STL.TileVector* c)
    {
        ObjectVectorDestruct((_STL.ObjectVector*)c);
    }

    public unsafe static void GuidSoundPairDestruct(_STL.GuidSoundPair* c)
    {
        // Only the sound descriptor half of the pair owns resources. The key needs no cleanup.
        SoundDescriptorDestruct(&c->second);
    }

    public unsafe static void ConstGuidSoundPairDestruct(_STL.ConstGuidSoundPair* c)
    {
        SoundDescriptorDestruct(&c->second);
    }

    public unsafe static GAME.SkeletalPose* GetPose(Viewer.ViewerBackend* c)
    {
        return ViewerEntityGetPose(c->entity);
    }

    public unsafe static void SetSelectedJoint(Viewer.ViewerBackend* c, uint j)
    {
        c->selectedJoint = j;
    }

    [SpecialName]
    public unsafe static _STL.bit_vector* BitVectorConstruct(_STL.bit_vector* c, _STL.bool_allocator* __a)
    {
        // An empty bit vector has both iterators at a null word, offset 0, and no storage. The
        // allocator argument is not used.
        c->start.p = null;
        c->start.offset = 0;
        c->finish.p = null;
        c->finish.offset = 0;
        c->endOfStorage = null;
        return c;
    }

    public unsafe static void BitVectorDestruct(_STL.bit_vector* c)
    {
        byte* storage = (byte*)c->start.p;
        if (storage != null)
        {
            // The byte span is rounded down to whole 4-byte words before being freed.
            Deallocate(storage, (uint)(((byte*)c->endOfStorage - storage) >> 2 << 2));
        }
    }

    public unsafe static void BitVectorAssign(_STL.bit_vector* c, uint __n, [MarshalAs(UnmanagedType.U1)] bool __x)
    {
        // Assignment replaces the contents with __n copies of __x, delegating entirely to
        // BitVectorFill.
        BitVectorFill(c, __n, __x);
    }

    [SpecialName]
    public unsafe static _STL.bool_allocator* BoolAllocatorConstruct(_STL.bool_allocator* c)
    {
        return c;
    }

    public unsafe static void BoolAllocatorDestruct(_STL.bool_allocator* c)
    {
    }

    public unsafe static void RenderableEntryVectorValDestruct(_STL.RenderableEntryVectorVal* c)
    {
        byte* storage = (byte*)c->start;
        if (storage != null)
        {
            Deallocate(storage, (uint)(((byte*)c->endOfStorage - storage) / 36 * 36));
        }
    }

    public unsafe static void TriMeshVectorValDestruct(_STL.TriMeshVectorVal* c)
    {
        byte* storage = (byte*)c->start;
        if (storage != null)
        {
            Deallocate(storage, (uint)(((byte*)c->endOfStorage - storage) / 96 * 96));
        }
    }

    public unsafe static GAME.Vec3* Vec3VectorAt(_STL.Vec3Vector* c, uint __n)
    {
        // Element __n sits at start + __n * 12 bytes. No size check is made against finish.
        return (GAME.Vec3*)((byte*)c->start + __n * 12);
    }

    public unsafe static void Vec3VectorDestruct(_STL.Vec3Vector* c)
    {
        byte* storage = (byte*)c->start;
        if (storage != null)
        {
            // Vec3 storage is freed as whole 12-byte elements up to endOfStorage.
            Deallocate(storage, (uint)(((byte*)c->endOfStorage - storage) / 12 * 12));
        }
    }

    public unsafe static _STL.SoundMapIterator* SoundMapEnd(_STL.SoundMap* c, _STL.SoundMapIterator* e)
    {
        // The end iterator of the map is the tree's header node.
        e->_M_node = c->_M_t._M_header;
        return e;
    }

    public unsafe static _STL.SoundMapConstIterator* SoundMapEnd(_STL.SoundMap* c, _STL.SoundMapConstIterator* e)
    {
        e->_M_node = c->_M_t._M_header;
        return e;
    }

    public unsafe static _STL.SoundMapInsertResult* SoundMapInsert(_STL.SoundMap* c, _STL.SoundMapInsertResult* e, _STL.ConstGuidSoundPair* __x)
    {
        // The insert result is written into the caller's e, and e is returned.
        SoundTreeInsertUnique(&c->_M_t, e, __x);
        return e;
    }

    public unsafe static _STL.SoundMapIterator* SoundMapFind(_STL.SoundMap* c, _STL.SoundMapIterator* e, int* __x)
    {
        e->_M_node = SoundTreeFind(&c->_M_t, __x);
        return e;
    }

    public unsafe static _STL.SoundMapConstIterator* SoundMapFind(_STL.SoundMap* c, _STL.SoundMapConstIterator* e, int* __x)
    {
        e->_M_node = SoundTreeFind(&c->_M_t, __x);
        return e;
    }

    [SpecialName]
    public unsafe static _STL.SoundMapIterator* SoundMapIteratorCopy(_STL.SoundMapIterator* c, _STL.SoundMapIterator* __it)
    {
        c->_M_node = __it->_M_node;
        return c;
    }

    public unsafe static _STL.ConstGuidSoundPair* SoundMapIteratorValue(_STL.SoundMapIterator* c)
    {
        // The key/value pair is stored 16 bytes into each tree node.
        return (_STL.ConstGuidSoundPair*)((byte*)c->_M_node + 16);
    }

    public unsafe static _STL.ConstGuidSoundPair* SoundMapConstIteratorValue(_STL.SoundMapConstIterator* c)
    {
        return (_STL.ConstGuidSoundPair*)((byte*)c->_M_node + 16);
    }

    public unsafe static _STL.SoundMapConstIterator* SoundMapConstIteratorIncrement(_STL.SoundMapConstIterator* c)
    {
        // TreeIncrement moves the iterator to the in-order successor node.
        c->_M_node = TreeIncrement(c->_M_node);
        return c;
    }

    [SpecialName]
    public unsafe static _STL._Bit_reference* BitIteratorDeref(_STL._Bit_iterator* c, _STL._Bit_reference* e)
    {
        // This produces a single-bit mask for the current offset. For example, offset 5 gives 32.
        uint mask = 1u << (int)c->offset;

        e->p = c->p;
        e->mask = mask;
        return e;
    }

    public unsafe static void BvectorBaseDestruct(_STL._Bvector_base* c)
    {
        byte* storage = (byte*)c->start.p;
        if (storage != null)
        {
            // This frees the same capacity that BitVectorDestruct frees: whole 4-byte words from
            // start.p to endOfStorage.
            Deallocate(storage, (uint)(((byte*)c->endOfStorage - storage) >> 2 << 2));
        }
    }

    public unsafe static void RenderableEntryVectorBaseDestruct(_STL.RenderableEntryVectorBase* c)
    {
        byte* storage = (byte*)c->start;
        if (storage != null)
        {
            Deallocate(storage, (uint)(((byte*)c->endOfStorage - storage) / 36 * 36));
        }
    }

    public unsafe static void TriMeshVectorBaseDestruct(_STL.TriMeshVectorBase* c)
    {
        byte* storage = (byte*)c->start;
        if (storage != null)
        {
            Deallocate(storage, (uint)(((byte*)c->endOfStorage - storage) / 96 * 96));
        }
    }

    public unsafe static void TileHolderDestruct(_STL.TileHolder* c)
    {
        void* node = c->_M_data;
        if (node != null)
        {
            // A tile node is freed as a 68-byte block when the holder still owns one.
            Deallocate(node, 68U);
        }
    }

    public unsafe static GAME.Vec3* Vec3VectorBegin(_STL.Vec3Vector* c)
    {
        return c->start;
    }

    [SpecialName]
    public unsafe static _STL.Vec3VectorBase* Vec3VectorBaseConstruct(_STL.Vec3VectorBase* c, uint __n, _STL.Vec3Allocator* __a)
    {
        c->start = null;
        c->finish = null;
        Vec3AllocProxyConstruct(&c->endOfStorage, __a, 0);
        // Zero elements allocate nothing. For example, __n = 4 allocates 48 bytes.
        void* storage = __n != 0 ? Allocate(__n * 12u) : null;
        c->start = (GAME.Vec3*)storage;
        c->finish = (GAME.Vec3*)storage;
        // The vector starts empty, with finish equal to start, and has a capacity of __n elements.
        // When __n is 0, all three pointers stay null.
        c->endOfStorage._M_data = (GAME.Vec3*)((byte*)storage + __n * 12);
        return c;
    }

    public unsafe static void Vec3VectorBaseDestruct(_STL.Vec3VectorBase* c)
    {
        byte* storage = (byte*)c->start;
        if (storage != null)
        {
            // Capacity here is read through the allocator proxy's _M_data field, rounded to whole
            // 12-byte elements.
            Deallocate(storage, (uint)(((byte*)c->endOfStorage._M_data - storage) / 12 * 12));
        }
    }

    [SpecialName]
    public unsafe static _STL.Vec3Allocator* Vec3AllocatorConstruct(_STL.Vec3Allocator* c)
    {
        return c;
    }

    public unsafe static void Vec3AllocatorDestruct(_STL.Vec3Allocator* c)
    {
    }

    public unsafe static _STL.SoundMapIterator* SoundTreeEnd(_STL.SoundTree* c, _STL.SoundMapIterator* e)
    {
        // As with the map, end is the header node.
        e->_M_node = c->_M_header;
        return e;
    }

    public unsafe static _STL.SoundMapConstIterator* SoundTreeEnd(_STL.SoundTree* c, _STL.SoundMapConstIterator* e)
    {
        e->_M_node = c->_M_header;
        return e;
    }

    public unsafe static void SoundTreeErase(_STL.SoundTree* c, _STL.SoundMapIterator* __position)
    {
        _STL.SoundTreeNode* header = c->_M_header;
        // The node is unlinked and the tree rebalanced first, updating the header's parent, left
        // and right links. The returned node is then the one to release.
        _STL.SoundTreeNode* node = TreeRebalanceForErase(__position->_M_node, &header->_M_parent, &header->_M_left, &header->_M_right);
        // The pair's descriptor is destroyed before the 92-byte node holding it is freed. This
        // happens after the node has been removed from the tree.
        ConstGuidSoundPairDestruct((_STL.ConstGuidSoundPair*)((byte*)node + 16));
        if (node != null)
        {
            Deallocate(node, 92u);
        }
        // The node count drops by one for each erased node.
        c->_M_node_count--;
    }

    public unsafe static void SoundNodeHolderDestruct(_STL.SoundNodeHolder* c)
    {
        void* node = c->_M_data;
        if (node != null)
        {
            // A held sound node is freed with the same 92-byte size that erase uses.
            Deallocate(node, 92U);
        }
    }

    [SpecialName]
    public unsafe static _STL.PairAllocator* PairAllocatorConstruct(_STL.PairAllocator* c)
    {
        return c;
    }

    public unsafe static void PairAllocatorDestruct(_STL.PairAllocator* c)
    {
    }

    [SpecialName]
    public unsafe static _STL.ConstGuidSoundPair* SoundMapIteratorDeref(_STL.SoundMapIterator* c)
    {
        // Dereferencing gives the pair 16 bytes into the node, the same address that
        // SoundMapIteratorValue returns.
        return (_STL.ConstGuidSoundPair*)((byte*)c->_M_node + 16);
    }

    [SpecialName]
    public unsafe static _STL.ConstGuidSoundPair* SoundMapConstIteratorDeref(_STL.SoundMapConstIterator* c)
    {
        return (_STL.ConstGuidSoundPair*)((byte*)c->_M_node + 16);
    }

    public unsafe static void BuildingAllocProxyDestruct(_STL.BuildingAllocProxy* c)
    {
    }

    public unsafe static void TileAllocProxyDestruct(_STL.TileAllocProxy* c)
    {
    }

    public unsafe static void TriMeshAllocProxyDestruct(_STL.TriMeshAllocProxy* c)
    {
    }

    public unsafe static void Vec3AllocProxyDestruct(_STL.Vec3AllocProxy* c)
    {
    }

    public unsafe static void RenderableEntryAllocProxyDestruct(_STL.RenderableEntryAllocProxy* c)
    {
    }

    [SpecialName]
    public unsafe static _STL._Bit_iterator* BitIteratorConstruct(_STL._Bit_iterator* c)
    {
        // A default bit iterator points at no word and bit 0.
        c->p = null;
        c->offset = 0U;
        return c;
    }

    public unsafe static _STL._Bit_iterator* BitIteratorAddAssign(_STL._Bit_iterator* c, int __i)
    {
        // This follows the same word-carry and negative-remainder rule as BitIteratorAdvance. The
        // iterator is returned so the result can be used further.
        int bit = __i + (int)c->offset;
        c->p += bit / 32;
        bit %= 32;
        if (bit < 0)
        {
            c->offset = (uint)(bit + 32);
            c->p--;
        }
        else
        {
            c->offset = (uint)bit;
        }
        return c;
    }

    public unsafe static _STL._Bit_const_iterator* BitConstIteratorAddAssign(_STL._Bit_const_iterator* c, int __i)
    {
        int bit = __i + (int)c->offset;
        c->p += bit / 32;
        bit %= 32;
        if (bit < 0)
        {
            c->offset = (uint)(bit + 32);
            c->p--;
        }
        else
        {
            c->offset = (uint)bit;
        }
        return c;
    }

    public unsafe static int BitConstIteratorDifference(_STL._Bit_const_iterator* c, _STL._Bit_const_iterator* __x)
    {
        // This is the const counterpart of BitIteratorDifference: the word distance times 32,
        // adjusted by the two offsets.
        return (int)(((byte*)c->p - (byte*)__x->p) >> 2) * 32 - (int)__x->offset + (int)c->offset;
    }

    public unsafe static void BvectorBaseDeallocate(_STL._Bvector_base* c)
    {
        byte* storage = (byte*)c->start.p;
        if (storage != null)
        {
            Deallocate(storage, (uint)(((byte*)c->endOfStorage - storage) >> 2 << 2));
        }
    }

    public unsafe static void RenderableEntryAllocatorDestruct(_STL.RenderableEntryAllocator* c)
    {
    }

    public unsafe static void RenderableEntryAllocatorDeallocate(_STL.RenderableEntryAllocator* c, GAME.GraphicsSceneRenderer.RenderableEntry* __p, uint __n)
    {
        if (__p != null)
        {
            // __n counts 36-byte entries, so __n = 3 frees 108 bytes. A null pointer frees
            // nothing.
            Deallocate(__p, __n * 36u);
        }
    }

    public unsafe static void CharAllocatorDestruct(_STL.CharAllocator* c)
    {
    }
}
