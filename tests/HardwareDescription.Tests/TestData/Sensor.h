/**
 * @file
 * Light sensor board with a buzzer.
 * @firmwarename{LightBoard}
 * @vendorname{Example Sensors}
 * @version 2.0
 */
#include <stdbool.h>
#include <stdint.h>

/**
 * Starts the light sensor.
 * @inputInit{Light}
 * @param rate @parameter{Rate} @default{5} samples per second
 */
bool InitLight(uint8_t rate);

/**
 * Reads the light level.
 * @input{Light}
 * @param lux @field{Lux} the measured value
 */
bool ReadLight(uint16_t *lux);

/**
 * Sounds the buzzer.
 * @output{Buzzer}
 * @param tone @field{Tone} the tone
 */
bool SetBuzzer(uint16_t tone);

/** @getVariable{Threshold} */
bool GetThreshold(uint16_t *value);

/** @setVariable{Threshold} */
bool SetThreshold(uint16_t value);
