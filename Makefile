# Builds LanneVan and the spooler stand-in with Mono, runs the tests, starts the program.
# The stand-in, bin/libwinspool.drv.so, keeps its ports, drivers and printers in WINSPOOL_DIR.
PACKAGES = mono-devel mono-xbuild libgdiplus xvfb xauth nunit-console libnunit-cil-dev gcc
WINSPOOL_DIR ?= $(CURDIR)/spool
export WINSPOOL_DIR
export LD_LIBRARY_PATH := $(CURDIR)/bin

test: packages bin/libwinspool.drv.so
	xbuild /nologo /verbosity:minimal tests/LanneVan.Tests.csproj
	xvfb-run -a nunit-console bin/LanneVan.Tests.dll -nologo -noresult -noshadow -apartment=STA

run: packages bin/libwinspool.drv.so
	xbuild /nologo /verbosity:minimal LanneVan.csproj
	mkdir -p $(WINSPOOL_DIR)
	$(if $(DISPLAY),,xvfb-run -a) mono bin/LanneVan.exe

bin/libwinspool.drv.so: stubs/winspool.c
	mkdir -p bin
	gcc -shared -fPIC -o $@ $<

packages:
	dpkg -s $(PACKAGES) > /dev/null 2>&1 || (apt-get update && DEBIAN_FRONTEND=noninteractive apt-get install -y $(PACKAGES))

.PHONY: test run packages
