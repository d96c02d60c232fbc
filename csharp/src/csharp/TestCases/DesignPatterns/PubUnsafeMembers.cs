/*
 * An abstract unsafe class with pointer fields, a pointer property and an abstract method that
 * takes a pointer to a pointer; it needs unsafe compilation.
 */
using System;

namespace UnsafeCodeTest  
{
    // no constructor defined

    public abstract unsafe class PubUnsafeClass1
    {
        private DateTime ** * dateTimePtr;
        protected Node *nodePtr;

	protected Node * parent {set {}}

	public abstract void setNodePtrPtr (Node ** ptr);

    }
}
