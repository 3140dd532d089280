/* The calls the test hardware description names, for checking generated code with gcc -fsyntax-only. */
#include <stdbool.h>
#include <stdint.h>
#include <string.h>

#define STRING_LENGTH 32

void SensorInit(int32_t rate, bool enabled, bool valueEnabled);
void ReadSensor(int32_t *value);
void SetLed(bool on);
void SetCounter(int32_t value);
void GetCounter(int32_t *value);
void RegisterButton(int32_t pin, void *callback);
