using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Group of FlxBasic members that are updated and drawn every frame. A slot set to null is reused
/// by the next add. A maxSize above 0 limits the group and lets it recycle members in a ring.
/// </summary>
public class FlxTypedGroup<T> : FlxBasic where T : FlxBasic
{
    public int nestingDepth = 0;
    public int membersCount = 0;
    public int addedIndex = 0;
    public bool autoSetScrollingToFalse = false;
    public bool callBaseDrawForOrdering = false;
    public FlxTypedGroup<FlxBasic> basic;
    private bool _dontUpdate;
    public bool skipDraw = false;
    public static int ASCENDING = -1;
    public static int DESCENDING = 1;
    /** Array of all the members in this group. */
    public List<T> members;
    /** The maximum size of this group, or 0 if it is infinite. */
    public int _maxSize;
    public bool autoReviveMembers;
    protected int _marker = 0;
    protected string _sortIndex;
    protected int _sortOrder;

    public void Construct (int MaxSize = 0) 
    {
        members = new List<T>();
        base.Construct();
        collisionType = FlxCollisionType.GROUP;
        // A negative MaxSize is treated as its absolute value. members is created first because
        // the maxSize setter reads it.
        maxSize = UMath.abs(MaxSize);
    }

    /// <summary>
    /// Setting this also sets active, so the group's own update is skipped in two ways.
    /// </summary>
    public bool dontUpdate {
        get { return _dontUpdate; }
        set {
            _dontUpdate = value;
            active = !value;
        }
    }

    /// <summary>
    /// The main loop - override this class to add any custom logic.
    /// </summary>
    public override void update () 
    {
        if (_dontUpdate) {
            return;
        }
        
        int i = 0;
        T basic = null;
                
        // Length is read on every pass, so members added during this update are updated in the
        // same frame.
        while(i < Length) {
            basic = members[i++];
            if(basic != null && basic.exists && basic.active) {
                basic.update();
            }
        }
    }

    /// <summary>
    /// Automatically goes through and calls draw() on everything you added.
    /// </summary>
    public override void draw () 
    {
        if(skipDraw)
            return;
        int i = 0;
        T basic = null;

        while(i < Length) {
            basic = members[i++];
            if(basic != null && basic.exists && basic.visible) {
                // callBaseDrawForOrdering sends each member to basicDrawForOrdering instead of
                // draw.
                if (!callBaseDrawForOrdering) {
                    basic.draw();
                } else {
                    basic.basicDrawForOrdering();
                }
            }
        }
    }

    /// <summary>
    /// Runs for every non-null member, even when it does not exist or is inactive or dontUpdate is
    /// set.
    /// </summary>
    public override void alwaysUpdate () 
    {
        int i = 0;
        T basic = null;
        
        while(i < Length) {
            basic = members[i++];
            if(basic != null) {
                basic.alwaysUpdate();
            }
        }
    }

    /// <summary>
    /// Recycling is designed to help you reuse game objects without always re-allocating or "newing" them. It attempts to see if an object exists already (i.e. is dead and in the group), but can't find any, it either returns and object using your supplied function or it returns null. If you specify maxsize > 0, it circumvents this behavior and does a more memory efficient circular recycling.
    /// </summary>
    /// <returns>A recycled or newly created member of type T.</returns>
    public T recycleFromThis(int type = 0)
    {
        // type 0 creates members with FlxNew.Create, and any other value uses CreateText.
        T basic = null;
        int c = 0;
        if (maxSize > 0) {
            if (Length < maxSize) {
                if(type == 0)
                    return Create();
                return CreateText();
            }
            // Ring mode: walks from _marker looking for a member that does not exist. After more
            // than maxSize steps it returns the current member even if it still exists, so an
            // active member can be handed out again. Null slots in a full group are skipped, and if
            // only null slots remain after a full pass a new member is created in one.
            while(basic == null || basic.exists) {
                basic = members[_marker++];
                if(_marker >= maxSize)
                    _marker = 0;
                ++c;
                if(c > maxSize) {
                    if(basic != null)
                        return basic;
                    return type == 0 ? Create() : CreateText();
                }
            }
            return basic;
        }
        basic = getFirstAvailableFromThis();
        if(basic != null)
            return basic;
        if(type == 0)
            return Create();
        return CreateText();
    }
    private T Create() {
        T members = FlxNew.Create<T>();
        return add(members);
    }
    private T CreateText() {
        T members = FlxNew.CreateText<T>();
        return add(members);
    }

    /// <summary>
    /// Same as recycleFromThis, but searches for and creates type U. In ring mode the member found
    /// may not be a U, and then "as U" returns null.
    /// </summary>
    public U recycle<U>(int type = 0) where U:T {
        T basic = null;
        int c = 0;
        
        if (maxSize > 0) {
            if(this.Length < maxSize) {
                if(type == 0) {
                    U members = FlxNew.Create<U>();
                    return add(members) as U;
                }
                U members2 = FlxNew.CreateText<U>();
                return add(members2) as U;
            }
            while(basic == null || basic.exists) {
                basic = members[_marker++];
                if(_marker >= maxSize)
                    _marker = 0;
                ++c;
                if(c > maxSize) {
                    if(basic != null)
                        return basic as U;
                    if(type == 0)
                        return add(FlxNew.Create<U>()) as U;
                    return add(FlxNew.CreateText<U>()) as U;
                }
            }
            return basic as U;
        }
        
        basic = getFirstAvailable<U>();
        if(basic != null)
            return basic as U;
        
        if(type == 0) {
            U members3 = FlxNew.Create<U>();
            return add(members3) as U;
        } else {
            U members4 = FlxNew.CreateText<U>();
            return add(members4) as U;
        }
    }

    public T getFirstAvailableFromThis() 
    {
        int i = 0;
        T basic = null;
        
        while(i < Length) {
            basic = members[i];
            if(basic != null && !basic.exists)
                return members[i];
            i++;
        }
        
        return null;
        
    }

    /// <summary>
    /// Returns the first member that does not exist and is a U. Ones of other types are skipped.
    /// </summary>
    public U getFirstAvailable<U>() where U:T {
        int i = 0;
        T basic = null;

        while(i < Length) {
            basic = members[i];
            if(basic != null && !basic.exists && basic is U) {
                T member = this.members[i];
                return member as U;
            }
            i++;
        }
        return null;
    }

    /// <summary>
    /// Adds a new Object to the first empty slot in the FlxTypedGroup or adds it at the end.
    /// </summary>
    public T add(T member) {
        bool member_added = addTo(member);
        
        if(member_added) {
            member.scrollFactorX = member.scrollFactorX*scrollFactorX;
            member.scrollFactorY = member.scrollFactorY*scrollFactorY;
            member.added = true;
            membersCount++;
            
            return member;
        }
        
        return null;
    }

    private bool addTo(T Object)
    {
        if(Object == null) {
            Debug.LogWarning("Cannot add a `null` object to a FlxGroup.");
            return false;
        }
        
        // A linear duplicate check, so adding is O(n).
        if(members.IndexOf(Object as T) >= 0)
            return false;
        
        int i = 0;
        int l = members.Count;
        
        // Fills the first null slot before growing the list, which keeps indices stable after a
        // remove without Splice.
        while(i < l) {
            if(members[i] == null) {
                members[i] = Object;
                return true;
            }
            i++;
        }
        
        //add it to the list
        if(_maxSize > 0) {
            if(members.Count >= _maxSize) {
                // When the group is full, the member is not stored and the method reports false.
                return false;
            }
            else if (members.Count * 2 <= _maxSize)
            {
                members.Add (null);
            }
            else //More or less equal to max size
            {
                members.Add (null);
            }
        } else {
            members.Add (null);
        }
        members[i] = Object;
        
        return true;
    }

    /// <summary>
    /// Just like regular remove() only it sets the object to null when done.
    /// </summary>
    public FlxBasic remove(T Object, bool Splice = false) {
        if(members == null)
            return null;
        int index = members.IndexOf(Object);
        
        if(index < 0 || index >= members.Count)
            return null;
        if(Splice) {
            Object.added = false;
            members.Remove (Object);
        } else {
            Object.added = false;
            members[index] = null;
        }
        
        return Object;
    }

    /// <summary>
    /// A convenience function for determining the maximum size of a growable group.
    /// </summary>
    public int maxSize {
        get { return _maxSize; }
        set {
            // Shrinking destroys every member past the new size before the list is cut. 0 means no
            // limit. _marker is reset when it falls outside the new range.
            int count;
            
            _maxSize = UMath.abs(value);
            if(_marker >= _maxSize) {
                _marker = 0;
            }
            if(_maxSize == 0 || members == null || _maxSize >= members.Count) {
                return;
            }
            count = _maxSize;
            int c = members.Count;
            FlxBasic basic = null;
            while(count < c) {
                basic = members[count++];
                if(basic != null) {
                    basic.destroy();
                }
            }
            members.setLength(_maxSize);
        }
    }

    /// <summary>
    /// A convenience function for FlxArray.length.
    /// </summary>
    public int Length {
        get { return members.Count; }
    }

    /// <summary>
    /// Goes through the group and counts up all members that are members of the specific class. Also, prevents an extra function call.
    /// </summary>
    public int countLivingOfType<U> () 
    {
        // Returns -1 when no member of type U is present, so "none present" can be told apart from
        // "present but none alive" (0).
        int count = -1;
        
        FlxBasic basic;
        int i = 0;
        while(i < members.Count) {
            basic = members[i++];
            if(basic != null && basic is U) {
                if(count < 0) {
                    count = 0;
                }
                if(basic.exists && basic.alive) {
                    count++;
                }
            }
        }
        return count;
    }

    /// <summary>
    /// Goes through the group and counts up all members that are members of the specific class. Also, prevents an extra function call.
    /// </summary>
    public int countLivingOfTypeByString (string type)
    {
        // Matches on _className, so subclasses are not counted, unlike countLivingOfType.
        int count = -1;
        
        FlxBasic basic;
        int i = 0;
        while(i < Length) {
            basic = members[i++];
            if(basic != null && basic._className == type) {
                if(count < 0) {
                    count = 0;
                }
                if(basic.exists && basic.alive) {
                    count++;
                }
            }
        }
        return count;
    }

    /// <summary>
    /// Goes through the group and counts how many objects are alive (i.e. FlxObject.exists is true).
    /// </summary>
    public int countLiving () 
    {
        // Returns -1 for a group with no non-null members. A living member must both exist and be
        // alive.
        int count = -1;
        FlxBasic basic;
        
        int i = 0;
        while(i < Length) {
            basic = members[i++];
            if(basic != null) {
                if(count < 0) {
                    count = 0;
                }
                if(basic.exists && basic.alive) {
                    count++;
                }
            }
        }
        
        return count;
    }

    /// <summary>
    /// Goes through the group and counts how many objects are dead (i.e. FlxObject.dead is true).
    /// </summary>
    public int countDead () 
    {
        // Counts members that are not alive, whether or not they exist. Returns -1 when the group
        // has no non-null members.
        int count = -1;
        
        FlxBasic basic;
        int i = 0;
        while(i < Length) {
            basic = members[i++];
            if(basic != null) {
                if(count < 0) {
                    count = 0;
                }
                if(!basic.alive) {
                    count++;
                }
            }
        }

        return count;
    }

    /// <summary>
    /// Replaces the list without destroying members. membersCount and _marker are left unchanged.
    /// </summary>
    public void clear () {
        members = new List<T> ();
    }

    /// <summary>
    /// Goes through the group and calls kill() on each member.
    /// </summary>
    public void killAllMembers() {
        for (int i = 0; i < members.Count; i++) {
            T basic = members [i];
            if (basic != null) {
                basic.kill ();
            }
        }
    }

    /// <summary>
    /// Goes through the group and sets FlxObject.exists to false on each group member.
    /// </summary>
    public void setAllToExistsFalse() 
    {
        int i = 0;
        FlxBasic basic = null;
        
        // Only exists is set to false. kill is not called, so these members become available for
        // recycling without being killed.
        while(i < Length) {
            basic = members[i++];
            if(basic != null && basic.exists) {
                basic.exists = false;
            }
        }
    }
}
