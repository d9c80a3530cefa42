/*
 * Numeric tags that label the kind of each JSON node in binary form.
 */
using System;

namespace com.adjust.sdk {
    public enum JSONBinaryTag {
        Array = 1,
        Class = 2,
        Value = 3,
        IntValue = 4,
        DoubleValue = 5,
        BoolValue = 6,
        FloatValue = 7,
    }
}
