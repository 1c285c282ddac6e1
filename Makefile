PRELOAD = LD_PRELOAD=$(CURDIR)/stubs/serial-socket.so
EXE = src/bin/Debug/net48/SpiEepromFlasher.exe

.PHONY: build test run

stubs/flash-programmer: stubs/flash-programmer.c
	gcc -O2 -Wall -o $@ $<

stubs/serial-socket.so: stubs/serial-socket.c
	gcc -O2 -Wall -shared -fPIC -o $@ $< -ldl

build: stubs/flash-programmer stubs/serial-socket.so
	dotnet build src

test: stubs/flash-programmer stubs/serial-socket.so
	$(PRELOAD) xvfb-run -a dotnet test tests

# make run [IMAGE=file.bin]: the program against the programmer stand-in, its chip holding IMAGE.
run: build
	dir=$$(mktemp -d); stubs/flash-programmer $$dir/port $(IMAGE) & pid=$$!; \
	while [ ! -S $$dir/port ]; do sleep 0.1; done; \
	$(PRELOAD) FONTCONFIG_FILE=$(CURDIR)/src/fonts.conf mono $(EXE) $$dir/port; kill $$pid; rm -rf $$dir
