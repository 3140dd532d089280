/**
 * @file
 * @firmwarename{BrokenBoard}
 */
#include <stdbool.h>
#include <stdint.h>

/** @getVariable{Threshold} */
bool GetThreshold(int16_t *value);

/** @setVariable{Threshold} */
bool SetThreshold(int32_t value);

/** Scales a value. */
int Scale(int value);
