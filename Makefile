# make test: builds the program, its tests, the stand-ins in stubs/ and the sample installation
#            (stubs/build/Citect.INI), then runs the tests.
# make run:  builds and starts the program with Mono, e.g. make run ARGS=/IgnoreStoredIniFile
CONFIG ?= Debug
NUGET ?= $(or $(NUGET_PACKAGES),$(HOME)/.nuget/packages)
XUNIT = $(NUGET)/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe
APP = src/bin/$(CONFIG)/net48/TagView.exe
TESTS = tests/bin/$(CONFIG)/net48/TagView.Tests.dll
# Mono finds the kernel32 stand-in (stubs/build/libkernel32.so) here
export LD_LIBRARY_PATH := $(CURDIR)/stubs/build$(if $(LD_LIBRARY_PATH),:$(LD_LIBRARY_PATH))

.PHONY: all build stubs test run clean

all: build

build: stubs
	dotnet build tests/TagView.Tests.csproj -c $(CONFIG) -nologo -v q

test: build
	rm -rf tests/bin/home && mkdir -p tests/bin/home
	HOME=$(CURDIR)/tests/bin/home xvfb-run -a mono $(XUNIT) $(TESTS) -noshadow

stubs:
	$(MAKE) -C stubs

run: stubs
	dotnet build src/TagView.csproj -c $(CONFIG) -nologo -v q
	mono $(APP) $(ARGS)

clean:
	$(MAKE) -C stubs clean
	rm -rf src/bin src/obj tests/bin tests/obj
