PKG = -pkg:gtk-sharp-2.0 -pkg:glade-sharp-2.0 -r:Mono.Posix
RES = $(foreach f,$(wildcard src/*.glade),-resource:$(f),$(notdir $(f)))

hipo.exe: src/*.cs src/*.glade stubs/*.cs
	mcs -out:$@ $(PKG) $(RES) src/*.cs stubs/*.cs

tests.dll: hipo.exe tests/*.cs
	mcs -t:library -out:$@ $(PKG) -pkg:nunit -r:hipo.exe tests/*.cs

check: tests.dll
	xvfb-run -a nunit-console -nologo tests.dll
