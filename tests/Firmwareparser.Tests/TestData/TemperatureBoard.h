/**
 * @file
 * Temperature sensor board with a button.
 * @firmwarename{TemperatureBoard}
 * @vendorname{Example Sensors}
 * @version 1.2
 */
#include <stdbool.h>
#include <stdint.h>

/**
 * Starts the temperature sensor.
 * @inputInit{Temperature}
 * @param rate @parameter{Rate} @default{10} samples per second
 * @param on @enabled
 */
bool InitTemperature(uint8_t rate, bool on);

/**
 * Reads the temperature.
 * @input{Temperature}
 * @param celsius @field{Celsius} the measured value
 */
bool ReadTemperature(int16_t *celsius);

/**
 * Registers the button handler.
 * @event{Button}
 * @param debounce @parameter{Debounce}
 * @param callback
 */
bool RegisterButton(uint8_t debounce, void *callback);

/**
 * Called when the button is pressed.
 * @eventCallback{Button}
 * @param pressed @field{Pressed}
 */
void ButtonPressed(bool pressed);

/** @getVariable{Threshold} */
bool GetThreshold(int16_t *value);

/** @setVariable{Threshold} */
bool SetThreshold(int16_t value);
